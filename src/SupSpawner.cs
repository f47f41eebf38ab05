/*
 * Adds enemies from the arena's pool at this point once the player comes within 8 units. The first
 * try waits 60 seconds, and each try has one chance in three. A new try is made only when no enemy
 * from this point is still alive.
 */
using UnityEngine;

public class SupSpawner : MonoBehaviour {

    public AreanaSpawner asp;
    public GameObject player;
    float spawnTimer = 60;

    Transform thisEnemy;

	// Update is called once per frame
	void Update () {

        spawnTimer -= Time.deltaTime;

        // thisEnemy reads as null again once its enemy is destroyed, which re-arms this point.
        if(spawnTimer <= 0 && thisEnemy == null && (Vector2.Distance(player.transform.position.ToVector2(), transform.position.ToVector2()) < 8))
        {
            // Returns without resetting the timer, so it retries next frame once spawns are
            // allowed.
            if (!asp.gm.SpawnsAllowed()) return;

            // Integer Random.Range excludes the maximum, giving 0, 1 or 2; only 1 spawns.
            int roll = Random.Range(0, 3);

            if(roll == 1)
            {
                thisEnemy = Instantiate(asp.enemiesInPlay[Random.Range(0, asp.enemiesInPlay.Count)], transform.position, transform.rotation, transform.GetChild(0));
            }

            // Reset after every try, hit or miss.
            spawnTimer = 10;
        }
    }
}
