/*
 * Runs a timed arena wave. At start it seeds the enemy pool with one type and spawns two enemies.
 * Each frame it counts down a refill timer and a strike timer, tops the field back up to a cap,
 * and raises difficulty at fixed game-timer marks. It shares state with the GameManager (enemy
 * list, enemy count, spawn permission, boost values, player position) and exposes its pool to
 * other spawners. Each stage is gated on both the rounded timer and the current cap, so stages
 * fire in order, one after another.
 */
using UnityEngine;
using System.Collections.Generic;

public class AreanaSpawner : MonoBehaviour {

    /// <summary>
    /// Prefabs are picked uniformly from this list, so duplicates raise a type's odds; after the 45
    /// s stage it holds e0, e0, e1, so e0 comes up two times in three.
    /// </summary>
    [HideInInspector]public List<Transform> enemiesInPlay;
    public GameManager gm;
    public GameObject spawnPointParent;
    public GameObject deathStrike;
    /// <summary>
    /// Cap on live enemies; Update refills only the shortfall below it.
    /// </summary>
    int maxSpawns = 2;
    /// <summary>
    /// Countdown to the next strike spawned at the player; it resets to deathStrikeTime, which
    /// later stages shorten.
    /// </summary>
    float deathStrikeTimer = 45;
    float deathStrikeTime = 45;
    /// <summary>
    /// Counts down between refills and resets to baseSpawnTimer; a negative value persists, so a
    /// refill fires as soon as the count drops.
    /// </summary>
    float spawnTimer = 10;
    float baseSpawnTimer = 10;

    // Use this for initialization
    void Start () {
        enemiesInPlay = new List<Transform>();
        enemiesInPlay.Add(gm.enemies[0]);
        // AreanaSpawn resets spawnTimer, so the first refill waits the full base interval.
        AreanaSpawn(maxSpawns);
        gm.SetAllowSpawns(false);
        BeginAreana();
    }

    void BeginAreana()
    {
        gm.SetAllowSpawns(true);
    }

	// Update is called once per frame
	void Update () {
        spawnTimer -= Time.deltaTime;
        deathStrikeTimer -= Time.deltaTime;
        if(deathStrikeTimer <= 0)
        {
            deathStrikeTimer = deathStrikeTime;
            Instantiate(deathStrike, gm.player.position, Quaternion.identity);
        }
        // Example: cap 3 with 1 enemy alive and the timer elapsed spawns 2 and restarts the timer.
        if(gm.enemyCount < maxSpawns && gm.SpawnsAllowed() && spawnTimer <= 0)
        {
            AreanaSpawn(maxSpawns - gm.enemyCount);
        }

        // First stage at 30 s: faster refills and a cap of 3, which in turn unlocks the 45 s
        // stage.
        if(Mathf.RoundToInt(gm.gameTimer) == 30 && maxSpawns == 2)
        {
            baseSpawnTimer = 5;
            maxSpawns = 3;
        }
        if (Mathf.RoundToInt(gm.gameTimer) == 45 && maxSpawns == 3)
        {
            maxSpawns = 4;
            enemiesInPlay.Add(gm.enemies[0]);
            enemiesInPlay.Add(gm.enemies[1]);
            gm.enemyHealthBoost = 60;
            deathStrikeTime = 30;
            gm.enemyAttackBoost = 1.4f;
        }
        if (Mathf.RoundToInt(gm.gameTimer) == 60 && maxSpawns == 4)
        {
            maxSpawns = 6;
            enemiesInPlay.Add(gm.enemies[0]);
            enemiesInPlay.Add(gm.enemies[2]);
            gm.enemyHealthBoost = 90;
        }
        if (Mathf.RoundToInt(gm.gameTimer) == 75 && maxSpawns == 6)
        {
            maxSpawns = 8;
            enemiesInPlay.Add(gm.enemies[3]);
            baseSpawnTimer = 3;
            gm.enemyHealthBoost = 120;
        }
        if (Mathf.RoundToInt(gm.gameTimer) == 85 && maxSpawns == 8)
        {
            enemiesInPlay.Add(gm.enemies[4]);
            baseSpawnTimer = 1;
            gm.enemyHealthBoost = 200;
            maxSpawns = 10;
            deathStrikeTime = 20;
        }
        if (Mathf.RoundToInt(gm.gameTimer) == 95 && maxSpawns == 10)
        {
            enemiesInPlay.Add(gm.enemies[5]);
            enemiesInPlay.Add(gm.enemies[6]);
            baseSpawnTimer = 0.8f;
            maxSpawns = 12;
        }
        // This last stage leaves maxSpawns at 12, so the strike interval it shortens is what makes
        // it fire once.
        if (Mathf.RoundToInt(gm.gameTimer) == 105 && maxSpawns == 12 && deathStrikeTime == 20)
        {
            enemiesInPlay.Add(gm.enemies[6]);
            deathStrikeTime = 10;
            gm.enemyAttackBoost = 1.8f;
        }
    }

    void ResetSpawnTimer()
    {
        spawnTimer = baseSpawnTimer;
    }

    int GetSpawnIndex()
    {
        // Returns the first spawn point whose last child is not tagged Enemy, meaning no enemy
        // spawned there yet, because spawns are parented to their point and land last. It falls
        // back to 0 when every point is taken. Each point needs at least one child of its own, or
        // GetChild(-1) fails.
        for(int i = 0; i < spawnPointParent.transform.childCount; i++)
        {
            Transform spawnPoint = spawnPointParent.transform.GetChild(i);
            if(spawnPoint.GetChild(spawnPoint.childCount - 1).gameObject.tag != "Enemy")
            {
                return i;
            }
        }
        return 0;
    }

    public void AreanaSpawn(int spawnAmout)
    {
        ResetSpawnTimer();
        // Each pass re-queries the index; the new enemy is parented at once, so if its prefab is
        // tagged Enemy the next pass skips that point.
        for (int i = 0; i < spawnAmout; i++)
        {
            int spawnPointIndex = GetSpawnIndex();

            Instantiate(enemiesInPlay[Random.Range(0, enemiesInPlay.Count)], spawnPointParent.transform.GetChild(spawnPointIndex).position, Quaternion.identity, spawnPointParent.transform.GetChild(spawnPointIndex));
        }
    }
}
