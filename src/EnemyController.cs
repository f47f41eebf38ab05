/*
 * Central component of each enemy. Awake scales EnemyStats by the saved difficulty and caches the
 * GameManager, player and sibling components. Start adds the game-wide health boost and registers
 * the enemy in gm.enemyCount, undoing that and destroying itself when spawns are not allowed.
 * TakeDamage lowers health, hides damage-indicator children as health falls and calls Die at zero.
 * Die updates counters and score, swaps visuals by enemy type, plays effects, may roll a drop and
 * destroys the object after 20 seconds. Other enemy scripts reach stats, player, layer mask and
 * audio through its getters and PlayAudio.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private AudioSource aud;
    private GameManager gm;
    private EnemyStats stats;
    private Transform player;
    private EnemyMovement eMov;
    private SpriteRenderer sr;
    private CircleCollider2D col;
    private bool isLooking;
    private string gameMode;
    private GameObject spawnSheild;
    /// <summary>
    /// Cleared during the Arena spawn warning, when TakeDamage ignores all damage; EndWarnSpawn
    /// sets it back.
    /// </summary>
    private bool canTakeDamage = true;

    public AudioClip[] sounds;
    public Sprite deadSprite;
    public GameObject deathParticles;
    public LayerMask lm;
    public GameObject spawnShieldPrefab;

    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public float health;

    private void Awake()
    {
        col = GetComponent<CircleCollider2D>();
        stats = GetComponent<EnemyStats>();
        // Difficulty scaling runs here, before Start adds enemyHealthBoost, so the boost itself is
        // never scaled by difficulty.
        HandleDif();

        aud = GetComponent<AudioSource>();
        gm = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<GameManager>();
        gameMode = gm.gameMode;
        player = gm.player;

        eMov = GetComponent<EnemyMovement>();

        sr = GetComponent<SpriteRenderer>();

        // In Arena mode, an enemy spawning within 8 units of the player blinks every 0.3 s for 4
        // s, cannot move and takes no damage until EndWarnSpawn.
        if (gameMode == "Areana" && Vector2.Distance(player.transform.position.ToVector2(), transform.position.ToVector2()) < 8f)
        {
            canTakeDamage = false;
            stats.canMove = false;
            InvokeRepeating("WarnSpawn", 0f, 0.3f);
            Invoke("EndWarnSpawn", 4f);
        }
    }

    private void Start()
    {
        // Mines skip this step, so their health field keeps its default of 0.
        if (stats.type != "Mine")
        {
            // Max health is the difficulty-scaled stat plus the game-wide enemyHealthBoost.
            stats.health += gm.enemyHealthBoost;
            health = stats.health;
        }

        gm.enemyCount++;

        // The increment above is undone before destruction so enemyCount stays balanced when
        // spawning is refused.
        if (!gm.SpawnsAllowed())
        {
            gm.enemyCount--;
            Destroy(gameObject);
        }
    }


    void Update()
    {
        // Once the player is within 6 units, a living enemy's collider is switched back on,
        // undoing the temporary disable from OnCollisionStay2D.
        if (eMov.playerDistance < 6f)
        {
            if (!col.enabled && !isDead)
            {
                col.enabled = true;
            }
            else if (!col.enabled && isDead)
            {
                col.enabled = false;
            }
        }

        // Outside Arena mode, enemies more than 150 units from the player or more than 25 units
        // above or below the origin are destroyed.
        if (eMov.playerDistance > 150f || transform.position.y > 25f || transform.position.y < -25f)
        {
            if (gameMode != "Areana")
            {
                Destroy(gameObject);
            }
        }


    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Enemies touching each other while over 10 units from the player drop their collider for
        // 0.5 s. FixCollider then restores it unless the enemy died in the meantime.
        if (collision.gameObject.tag == "Enemy" && Vector2.Distance(player.transform.position.ToVector2(), transform.position.ToVector2()) > 10f)
        {
            col.enabled = false;
            Invoke("FixCollider", 0.5f);
        }
    }

    /// <summary>
    /// Difficulty 0, which is also what an unset key reads as, weakens enemies: a larger fireRate
    /// means a longer gap between shots. Difficulty 1 and any unknown value leave the stats as
    /// authored, while 2 and 3 strengthen them. Example at difficulty 3: health 100 becomes 130,
    /// fireRate 1.0 becomes 0.7 s, damage 20 becomes 35 and turnSpeed 5 becomes 9.
    /// </summary>
    void HandleDif()
    {
        switch (PlayerPrefs.GetInt("gameDifficulty"))
        {
            case 0:
                stats.health -= 0.25f * stats.health;
                stats.turnSpeed -= 0.5f * stats.turnSpeed;
                stats.fireRate += 0.35f * stats.fireRate;
                stats.damage -= 0.5f * stats.damage;
                break;
            case 1:
                break;

            case 2:
                stats.turnSpeed += 0.35f * stats.turnSpeed;
                stats.fireRate -= 0.15f * stats.fireRate;
                stats.damage += 0.3f * stats.damage;
                stats.health += 0.1f * stats.health;
                break;

            case 3:
                stats.turnSpeed += 0.8f * stats.turnSpeed;
                stats.fireRate -= 0.3f * stats.fireRate;
                stats.damage += 0.75f * stats.damage;
                stats.health += 0.3f * stats.health;
                break;
        }
    }

    void FixCollider()
    {
        if (!isDead)
        {
            gameObject.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    public void Die(bool grantPoints = true, bool playEffects = true)
    {
        // These are the default death sound and pitch; the Suicide branch below overrides both.
        var sound = sounds[1];
        float pitch = 2.5f;

        // Counters change on every death, whether or not points or effects are granted.
        gm.enemyCount--;
        gm.enemiesKilled++;
        isDead = true;

        // Child index 1 is treated as arms or rocket by the type branches below, so these paths
        // depend on the prefab's child order.
        transform.GetChild(1).transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().sprite = deadSprite;
        GetComponent<SpriteRenderer>().sortingOrder = 0;
        // Freezes the corpse in place for the 20 s it lingers before being destroyed.
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

        // grantPoints is false when DeathWall or MineDrone causes the death, so those kills add no
        // score.
        if (grantPoints)
        {
            gm.AddScore(stats.scoreValue);
        }
        if (stats.type == "Assault")
        {
            var arms = transform.GetChild(1);
            arms.rotation = transform.rotation;

            arms.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 1;
            arms.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 1;
        }
        if (transform.FindChild("gun") != null)
        {
            var gun = transform.FindChild("gun").GetComponent<SpriteRenderer>();
            gun.sortingOrder = 1;
        }
        // These types look up children by these exact names, and a missing child throws
        // NullReferenceException.
        if (stats.type == "Flamer" || stats.type == "corrosive")
        {

            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            transform.FindChild("advanceddroneenemyROCKETEERss_3").GetComponent<SpriteRenderer>().sortingOrder = 1;
            transform.FindChild("advanceddroneenemyROCKETEERss_7 (1)").GetComponent<SpriteRenderer>().sortingOrder = 1;
            transform.FindChild("advanceddroneenemyROCKETEERss_7").GetComponent<SpriteRenderer>().sortingOrder = 1;
            transform.FindChild("advanceddroneenemyROCKETEERss_8").GetComponent<SpriteRenderer>().sortingOrder = 1;
            transform.FindChild("advanceddroneenemyROCKETEERss_2").GetComponent<SpriteRenderer>().sortingOrder = 1;
        }
        if (stats.type == "Suicide")
        {
            sound = sounds[2];
            GetComponent<Animator>().Stop();
            transform.GetChild(0).gameObject.SetActive(false);
            pitch = 2f;
        }
        if (stats.type == "Security")
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
        // Hover corpses shrink by 0.05 on each axis, move to the Player sorting layer, and lose
        // their capsule colliders and rocket children.
        if (stats.type == "Hover")
        {
            transform.localScale -= new Vector3(0.05f, 0.05f, 0.05f);
            GetComponent<SpriteRenderer>().sortingLayerName = "Player";
            transform.FindChild("gun").GetComponent<SpriteRenderer>().sortingLayerName = "Player";
            var rocket = transform.GetChild(1);
            var cColliders = GetComponents<CapsuleCollider2D>();

            for (int c = 0; c < cColliders.Length; c++)
            {
                cColliders[c].enabled = false;
            }
            for (int i = 0; i < rocket.childCount; i++)
            {
                rocket.GetChild(i).gameObject.SetActive(false);
            }
        }

        if (playEffects)
        {
            PlayAudio(sound, 0.7f, pitch);

            Instantiate(deathParticles, transform.position, transform.rotation, transform);

            // Drop roll: luck defaults to 1 and Random.Range(0, 12) returns 0 to 11, so a drop
            // happens when luck exceeds the roll. Luck 1 gives a 1 in 12 chance, luck 4 gives 4 in
            // 12, and luck 12 or more always drops. Turrent enemies never drop.
            int luck = 1;

            if (PlayerPrefs.HasKey("luck"))
            {
                luck = PlayerPrefs.GetInt("luck");
            }

            int rolls = Random.Range(0, 12);

            if (luck > rolls && stats.type != "Turrent")
            {
                gm.DoDrop(transform);
            }
        }


        // In Arena mode the corpse is moved out of its immediate parent and up to its grandparent.
        if (gm.gameMode == "Areana")
        {
            transform.SetParent(transform.parent.parent);
        }

        Destroy(gameObject, 20f);
    }

    /// <summary>
    /// When sfx is off the clip still plays, only at volume 0, so isAudioPlaying keeps reporting
    /// true, which Flamer relies on.
    /// </summary>
    public void PlayAudio(AudioClip clip, float volume = 0.7f, float pitch = 1f)
    {
        aud.clip = clip;
        aud.volume = volume;
        aud.pitch = pitch;
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            aud.volume = 0;
        }
        aud.Play();
    }

    public void StopAudio()
    {
        aud.Stop();
    }

    public bool isAudioPlaying()
    {
        return aud.isPlaying;
    }

    public EnemyStats GetStats()
    {
        return stats;
    }
    public GameManager GetGM()
    {
        return gm;
    }
    public Transform GetPlayer()
    {
        return player;
    }
    public LayerMask GetLayerMask()
    {
        return lm;
    }

    public void TakeDamage(float damage)
    {
        if (!canTakeDamage)
        {
            return;
        }

        // Benchmark mode replaces every hit with a fixed 35 damage.
        if (gm.gameMode == "Benchmark")
        {
            damage = 35f;
        }

        if (!isDead)
        {
            health -= damage;
            // Any hit on a living enemy switches EnemyMovement from patrolling to chasing.
            eMov.isPatrolling = false;

            // Example: with a maximum of 100, taking 30 damage leaves 70 percent. That hides child
            // 2 (below 75) but not child 3, which needs 50 or less. Children 2 to 4 must exist.
            float per = (health / stats.health) * 100;

            if (per < 75f && transform.GetChild(2).gameObject.activeSelf)
            {
                transform.GetChild(2).gameObject.SetActive(false);
            }
            if (per <= 50f && transform.GetChild(3).gameObject.activeSelf)
            {
                transform.GetChild(3).gameObject.SetActive(false);
            }
            if (per <= 25f && transform.GetChild(4).gameObject.activeSelf)
            {
                transform.GetChild(4).gameObject.SetActive(false);
            }

            if (health <= 0)
            {
                Die();
            }
        }
    }

    /// <summary>
    /// Each call flips the renderer and every child together. Called every 0.3 s from spawn, it
    /// blinks them until EndWarnSpawn forces everything visible at 4 s.
    /// </summary>
    void WarnSpawn()
    {
        if (sr.enabled)
        {
            sr.enabled = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            sr.enabled = true;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Restores visibility, movement and vulnerability, and cancels the repeating blink.
    /// </summary>
    void EndWarnSpawn()
    {
        sr.enabled = true;
        stats.canMove = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        CancelInvoke("WarnSpawn");
        canTakeDamage = true;
    }
}
