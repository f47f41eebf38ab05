using UnityEngine;

/// <summary>
/// Waits until the player is inside a 1.2-radius circle cast reaching 3 units along
/// -transform.right. It then speeds up and charges. Touching the player deals damage and kills the
/// drone.
/// </summary>
public class SuicideDrone : MonoBehaviour {
    public LayerMask lm; // layer to detect
    public AudioClip detectedSound;
    Animator anim;
    EnemyStats stats;
    EnemyMovement movement;
    EnemyController con;
    GameManager gm;
    int currentPoint;
    bool detected = false;
    void Awake() {
        con = GetComponent<EnemyController>();
        anim = GetComponent<Animator>();
        movement = GetComponent<EnemyMovement>();
    }
    void Start() {
        gm = con.GetGM();
        stats = con.GetStats();
        if (!gm.SpawnsAllowed() || gm.distanceTraveled < 120f) {
            if (gm.gameMode == "Benchmark") {
                return;
            }
        }
    }
    void Update() {
        if (!detected && !con.isDead) {
            // get the results of a circle cast located at this enemy
            RaycastHit2D circle = Physics2D.CircleCast(transform.position, 1.2f, -transform.right, 3f, lm);
            // if the results are not null and it's the player
            if (circle == true && circle.collider != null && circle.collider.tag == "Player") {
                stats.canMove = true;
                stats.speed = 5;
                movement.isPatrolling = false; // must be false so enemy can move towards the player
                anim.speed = 3;
                con.PlayAudio(detectedSound, 0.8f, 1);
                // Set last, so the cast, sound and speed change happen only on the first sighting.
                // A dead drone never detects.
                detected = true;
            }
        }
    }
    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            // Damage comes from stats, which is only filled in Start.
            other.gameObject.GetComponent<PlayerController>().TakeDamage(stats.damage, false);
            GetComponent<SpriteRenderer>().sortingOrder = 0;
            con.Die(false, true);
        }
    }
}
