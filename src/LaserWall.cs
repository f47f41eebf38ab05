/*
 * Laser barrier that waits a random 0 to 2 s, then cycles between 3.5 s on and 4.5 s off. It only
 * switches on when the object named Player is within 5 units at the moment of activation, and
 * otherwise stays off for that cycle. While on, it deals 15 damage on contact and 5 more for every
 * physics step the contact lasts.
 */
using UnityEngine;

public class LaserWall : MonoBehaviour
{
    private float Delay;
    private GameObject player;
    private AudioSource aud;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
        player = GameObject.Find("Player");
        Delay = Random.Range(0f, 2f);
        Invoke("Activate", Delay);
        aud = GetComponent<AudioSource>();
    }

    void Activate()
    {

        Invoke("Deactivate", 3.5f);

        if (Vector2.Distance(player.transform.position.ToVector2(), transform.position.ToVector2()) < 5f)
        {
            gameObject.SetActive(true);
            // The sound plays only when sfx is exactly 1.
            if (PlayerPrefs.GetInt("sfx") == 1)
            {
                aud.Play();
            }
        }
    }
    void Deactivate()
    {
        if (PlayerPrefs.GetInt("sfx") == 1)
        {
            aud.Stop();
        }
        Invoke("Activate", 4.5f);
        gameObject.SetActive(false);
    }
  
     private void OnCollisionEnter2D(Collision2D collision)
     {
         if (collision.gameObject.tag == "Player")
         {
             collision.gameObject.GetComponent<PlayerController>().TakeDamage(15f, false);
         }
     }

     private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerController>().TakeDamage(5f, false);
        }
    }
}
