/*
 * Per-enemy tuning values that EnemyController scales by difficulty in Awake and that the other
 * enemy scripts read through GetStats.
 */
using UnityEngine;

public class EnemyStats : MonoBehaviour
{
    public string type;
    public float health;
    public float damage;
    public float speed;
    public float fireRate;
    public float turnSpeed;
    public float followDistance;
    public float range;
    public bool canMove;
    public int scoreValue;
}
