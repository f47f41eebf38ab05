/*
 * Deals a flat 15 damage through EnemyController to each Enemy-tagged object it collides with.
 */
using UnityEngine;

public class PlayerSaw : MonoBehaviour {
    public GameObject sparks;
    public AudioClip[] aud;
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {          
            collision.gameObject.GetComponent<EnemyController>().TakeDamage(15);
        }
    }
}
