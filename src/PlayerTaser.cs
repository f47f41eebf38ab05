/*
 * Disables EnemyMovement on any Enemy-tagged object that enters its trigger, and plays its sound
 * when sfx is 1.
 */
using UnityEngine;

public class PlayerTaser : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyMovement>().enabled = false;
            if(PlayerPrefs.GetInt("sfx") == 1)
            {
                GetComponent<AudioSource>().Play();
            }
          

         
        }


    }
}
