/*
 * Lets an enemy shoot at the player on a timer. Each physics step it counts the timer down and
 * circle-casts (radius 1.2) along -transform.right for stats.range on the enemy's layer mask. When
 * the timer has run out and the hit collider is named Player, it spawns one projectile per child
 * of bulletSpawner and plays the enemy's first sound.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public Transform bulletSpawner;
    public Transform projectilePrefab;

    private EnemyController en;
    private EnemyStats stats;

    /// <summary>
    /// The first shot can come 1.2 s after spawning; every later interval is stats.fireRate, which
    /// difficulty scaling changes.
    /// </summary>
    private float fireTime = 1.2f;
    private LayerMask lm;

    private void Awake()
    {
        en = GetComponent<EnemyController>();
    }
    private void Start()
    {
        stats = en.GetStats();
        lm = en.GetLayerMask();
    }

    void FixedUpdate()
    {
        fireTime -= Time.deltaTime;

        RaycastHit2D hit = Physics2D.CircleCast(transform.position, 1.2f, -transform.right, stats.range, lm);

        if (hit != null && hit.collider != null && !en.isDead)
        {
            Debug.Log(hit);
            if (fireTime <= 0f && hit.collider.name == "Player")
            {
                ResetFireTimer();
                for (int i = 0; i < bulletSpawner.childCount; i++)
                {
                    Transform spawn = bulletSpawner.GetChild(i);
                    Instantiate(projectilePrefab, spawn.position, spawn.rotation, transform);
                }

                en.PlayAudio(en.sounds[0]);
            }
        }
    }

    void ResetFireTimer()
    {
        fireTime = stats.fireRate;
    }
}
