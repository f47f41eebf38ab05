/*
 * Moves and turns an enemy each physics step. An active jammer freezes it, and a decoy makes
 * living enemies turn toward the decoy. Otherwise enemies parented under ChasePoint always chase,
 * Turrent and Mine types only turn to face the player, and the rest patrol their parent's children
 * as waypoints until a circle cast finds the Player, then chase. Start reads stats, player, layer
 * mask and game mode from EnemyController after its Awake has filled them.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public bool forward = true;
    [HideInInspector]
    public bool isPatrolling;
    [HideInInspector]
    public float playerDistance;

    private Rigidbody2D rb;

    private Transform player;
    private int patrolPointsCount;
    private Transform target;
    private Vector3 playerPos;
    private PlayerController pc;
    private float minDistance;

    private int currentPoint;
    private string gameMode;



    private EnemyController en;
    private EnemyStats stats;
    private LayerMask lm;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        en = GetComponent<EnemyController>();
    }

    private void Start()
    {
        player = en.GetPlayer();
        pc = player.GetComponent<PlayerController>();
        stats = en.GetStats();
        lm = en.GetLayerMask();
        gameMode = en.GetGM().gameMode;
        minDistance = stats.followDistance;

        currentPoint = 0;

        if (stats.type != "Turrent" && stats.type != "Mine")
        {
            // The waypoint count is the parent's child count minus one. Patrol cycles indices 0 to
            // count minus one, and Turrent and Mine types never patrol.
            patrolPointsCount = transform.parent.childCount - 1;
        }

        // Outside Arena mode, Stealth enemies start with isPatrolling false and so go straight to
        // Chase.
        if (stats.type != "Stealth")
        {
            isPatrolling = true;
        }
        if (stats.type == "Stealth" && gameMode == "Areana")
        {
            isPatrolling = true;
        }
    }

    void FixedUpdate()
    {
        if (pc.jammerActive)
        {
            return;
        }

        if (pc.hasDecoy && !en.isDead)
        {
            lookAtTarget(pc.decoy.position.ToVector2(), 10f);
            return;
        }

        // Not updated while a jammer or decoy is active, so EnemyController and Patrol keep using
        // the last measured distance.
        playerDistance = Vector2.Distance(transform.position, player.position);

        if (transform.parent != null && transform.parent.name == "ChasePoint")
        {
            isPatrolling = false;
            Chase();
        }

        else if (stats.type != "Turrent" && stats.type != "Mine")
        {
            if (isPatrolling)
            {
                Patrol();

                if (stats.type != "Suicide")
                {
                    // Suicide types never spot the player this way; they keep patrolling until a
                    // hit in TakeDamage clears isPatrolling.
                    RaycastHit2D hit = Physics2D.CircleCast(transform.position, 1.7f, -transform.right, stats.range, lm);
                    if (hit != null && hit.collider != null)
                    {
                        if (hit.collider.tag == "Player")
                        {
                            isPatrolling = false;
                        }
                    }
                }
            }
            else
            {
                Chase();
            }
        }
        else if (!en.isDead)
        {
            LookAtPlayer();
        }
    }

    void Chase()
    {
        // Falklift never chases: every chase attempt puts it back into patrol.
        if (stats.type == "Falklift")
        {
            isPatrolling = true;
            Patrol();
            return;
        }

        // Stops closing in once within stats.followDistance, and does not move while stats.canMove
        // is false, as during the Arena spawn warning.
        if (playerDistance > minDistance && !en.isDead && stats.canMove)
        {
            rb.MovePosition(Vector2.MoveTowards(transform.position, player.position, stats.speed * Time.deltaTime));
        }

        if (!en.isDead)
        {
            LookAtPlayer();
        }
    }

    void Patrol()
    {
        // Within 0.3 units of a waypoint it advances. With 3 waypoints the index goes 0, 1, 2 and
        // then wraps back to 0.
        if (Vector2.Distance(transform.position, transform.parent.GetChild(currentPoint).position) < 0.3f)
        {
            currentPoint++;
        }
        if (currentPoint >= patrolPointsCount)
        {
            currentPoint = 0;
        }
        rb.MovePosition(Vector2.MoveTowards(transform.position, transform.parent.GetChild(currentPoint).position, stats.speed * Time.deltaTime));

        // Turns toward the waypoint only while the player is within 8 units, at a fixed turn speed
        // of 10.
        if (playerDistance < 8f)
        {
            Vector2 position = transform.parent.GetChild(currentPoint).position.ToVector2();
            lookAtTarget(position, 10f);
        }

    }

    void lookAtTarget(Vector2 target, float turnSpeed)
    {
        Vector2 LookDir = target - transform.position.ToVector2();
        // Adds 180 degrees because sprites face along -right, the direction the circle casts use.
        float angle = (Mathf.Atan2(LookDir.y, LookDir.x) * Mathf.Rad2Deg) + 180f;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 0f, angle), turnSpeed * Time.deltaTime);
    }

    void LookAtPlayer()
    {
        // Faces the player only within 10 units, turning at the difficulty-scaled stats.turnSpeed.
        if (playerDistance < 10f)
        {
            Vector2 position = player.transform.position.ToVector2();
            lookAtTarget(position, stats.turnSpeed);
        }
    }
}
