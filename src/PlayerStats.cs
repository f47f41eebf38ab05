/*
 * Plain tuning values for the player, read and changed by other components.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {
    public float health;
    public float armor;
    public float moveSpeed;
    public float damage;
    public float fireRate;
    public bool canTakeDamage;
    
}
