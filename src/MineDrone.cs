/*
 * Proximity mine. While a living mine has the Player inside its trigger it turns red and plays its
 * sound, muted when sfx is off, and it turns back to white whenever anything leaves the trigger.
 * Physical contact with an active Player deals 100 damage and kills the mine through Die, with no
 * score but with death effects.
 */
using UnityEngine;

public class MineDrone : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !GetComponent<EnemyController>().isDead)
        {
            GetComponent<SpriteRenderer>().color = Color.red;

            if (PlayerPrefs.GetInt("sfx") == 0)
            {
                GetComponent<AudioSource>().volume = 0f;
            }
            GetComponent<AudioSource>().Play();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GetComponent<SpriteRenderer>().color = Color.white;
            //perform actions
            if (other.transform.GetComponent<PlayerController>().isActiveAndEnabled)
            {
                other.transform.GetComponent<PlayerController>().TakeDamage(100f, false);
                GetComponent<EnemyController>().Die(false);
                // Die already sets sortingOrder to 0; this repeats it after the call.
                GetComponent<SpriteRenderer>().sortingOrder = 0;
            }
        }
    }
}
