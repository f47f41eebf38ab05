/*
 * Keeps a stealth enemy showing its hidden sprite until it is detected, then swaps the sprite to
 * EnemyVisible once. Detection is permanent once set.
 */
using UnityEngine;

public class StealthDrone : MonoBehaviour
{
    private EnemyAttack attack;
    private EnemyStats stats;
    private EnemyController con;
    private Transform player;
    private bool detected;
    private bool hasChanged;

    public Sprite EnemyVisible;

    void Awake()
    {
        stats = GetComponent<EnemyStats>();
        attack = GetComponent<EnemyAttack>();
        con = GetComponent<EnemyController>();
    }

    void Start()
    {
        player = con.GetPlayer();
    }

    void Update()
    {
        if (!detected)
        {
            // Any damage, or the player within 3.5 units, reveals the drone.
            if (con.health < stats.health || Vector2.Distance(player.position, transform.position) < 3.5)
            {
                detected = true;
            }
        }

        // Skipped for a dead drone, so the revealed sprite never overwrites the dead sprite that
        // Die set.
        if (detected && !hasChanged && !con.isDead)
        {
            GetComponent<SpriteRenderer>().sprite = EnemyVisible;
            hasChanged = true;
        }
    }
}
