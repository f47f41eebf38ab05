/*
 * Moves a shot forward and applies its damage on impact. Awake must run while the projectile is
 * still a child of its shooter, whose EnemyStats or PlayerStats decide whose shot it is and how
 * much damage it does. The first Update then detaches it, so it travels on its own at 35 units per
 * second along its local up axis.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public GameObject hitParticle;
    
   
    float damage;
    float originalDamage;
    float speed = 35;
    bool fromPlayer = false;
  

    // Use this for initialization
    void Awake()
    {
      
        if (transform.parent.GetComponent<EnemyStats>() != null)
        {

        
            damage = transform.parent.GetComponent<EnemyStats>().damage;
            // Armour levels above 1 lower enemy damage by 1.08 each, never below 1: 10 damage at
            // level 5 becomes 4.6.
            if (PlayerPrefs.HasKey("armourStrength") && PlayerPrefs.GetInt("armourStrength") > 1)
            {
                damage -= (PlayerPrefs.GetInt("armourStrength") * 1.08f);
                if(damage < 1)
                {
                    damage = 1;
                }

            }
            // The GameManager boost multiplies only when it is positive, so 0 leaves damage
            // unchanged.
            float attackBoost = transform.parent.GetComponent<EnemyController>().GetGM().enemyAttackBoost;
            if(attackBoost > 0)
            {
                damage = damage * attackBoost;
            }
            
        }else if(transform.parent.GetComponent<PlayerStats>() != null)
        {
            fromPlayer = true;
            originalDamage = transform.parent.GetComponent<PlayerStats>().damage;
            if(PlayerPrefs.HasKey("activePerk") && PlayerPrefs.GetString("activePerk") == "doubleDamage")
            {
                originalDamage = originalDamage * 2;
            }
            damage = originalDamage;
            // The red tint depends on damage before the laserDamage bonus, which adds 5 per level:
            // level 3 adds 15.
            if(originalDamage > 30)
            {
                GetComponent<SpriteRenderer>().color = Color.red;
            }

            
            if(PlayerPrefs.HasKey("laserDamage") &&  PlayerPrefs.GetInt("laserDamage") > 1)
            {
                damage += PlayerPrefs.GetInt("laserDamage") * 5;
            }

        }
      
        
    }

    // Update is called once per frame
    void Update()
    {

        transform.Translate(Vector3.up * speed * Time.deltaTime);

        if (transform.parent != null)
        {
            transform.parent = null;
        }

    }

    void OnCollisionEnter2D(Collision2D other)
    {
       GameObject hit = Instantiate(hitParticle, other.contacts[0].point, transform.rotation);


        if (fromPlayer && originalDamage > 30)
        {
            hit.GetComponent<ParticleSystem>().startColor = Color.red;
        }
        if (other.gameObject.tag == "Enemy")
        {
            other.transform.GetComponent<EnemyController>().TakeDamage(damage);
        }
        else if (other.gameObject.tag == "Player")
        {
            // A player shot that hits the player deals no damage and is not destroyed here.
            if(fromPlayer)
            {
                return;
            }
            if(other.transform.GetComponent<PlayerController>().isActiveAndEnabled)
            {
                other.transform.GetComponent<PlayerController>().TakeDamage(damage, false);

            }
           
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Entering a decoy's trigger destroys the shot without dealing damage.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Decoy")
        {
            Destroy(gameObject);
        }
    }
}
