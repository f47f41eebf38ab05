/*
 * On hitting an Enemy-tagged object, deals 20 damage through its EnemyController, spawns hit
 * particles at the first contact point, and plays the sound when sfx is 1.
 */
using UnityEngine;

public class PlayerRam : MonoBehaviour {

    public GameObject hitParts;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyController>().TakeDamage(20);
            Instantiate(hitParts, collision.contacts[0].point, Quaternion.identity);
            if (PlayerPrefs.GetInt("sfx") == 1)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
