/*
 * Hazard wall that slides along the game's travel direction, kills any Enemy it touches without
 * awarding points, and damages the Player it touches. Its AudioSource volume steps with distance
 * to the first Player-tagged object: 0.35 within 10 units, 0.15 within 20, and silent beyond 20 or
 * whenever sfx is off.
 */
using UnityEngine;

public class DeathWall : MonoBehaviour
{
    public float speed;
    public float damage;

    private AudioSource aud;
    private Transform player;
    private GameManager gm;
    private bool hasModdedSpeed;
    private void Awake()
    {
        aud = GetComponent<AudioSource>();
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        player = GameObject.FindGameObjectsWithTag("Player")[0].transform;
    }

    void Update()
    {
        var dis = Vector2.Distance(transform.position, player.position);

        // These checks run in sequence, so a later match overwrites an earlier one. At exactly 20
        // units no distance branch matches and the previous volume stays.
        if (dis < 20f)
        {
            aud.volume = 0.15f;
        }
        if (dis < 10f)
        {
            aud.volume = 0.35f;
        }
        if (dis > 20f)
        {
            aud.volume = 0f;
        }
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            aud.volume = 0f;
        }

        // Speed doubles once, on the first frame the wall is more than 800 units from the player;
        // hasModdedSpeed stops it doubling again.
        if (!hasModdedSpeed && dis > 800f)
        {
            speed = speed * 2f;
            hasModdedSpeed = true;
        }

        transform.Translate(transform.right * -gm.travelDir * Time.deltaTime * speed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "Enemy")
        {
            other.transform.GetComponent<EnemyController>().Die(false);
        }
        else if (other.gameObject.tag == "Player")
        {
            if (PlayerPrefs.HasKey("activePerk"))
            {
                if (PlayerPrefs.GetString("activePerk") == "secondWind")
                {
                    // With the secondWind perk active, the wall jumps to the world origin before
                    // the damage below is applied.
                    transform.position = Vector2.zero;
                }
            }

            other.transform.GetComponent<PlayerController>().TakeDamage(damage, false);
        }
    }
}
