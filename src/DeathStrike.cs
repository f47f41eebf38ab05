/*
 * Delayed area strike that arms itself ten seconds after Start. At that point it enables its
 * CircleCollider2D, spawns the explosion prefab and plays the strike clip if sfx is on, so any
 * Player or Enemy then entering the trigger takes 10000 damage. Every frame it also silences its
 * AudioSource beyond 10 units from the object tagged Player.
 */
using UnityEngine;

public class DeathStrike : MonoBehaviour
{
    public GameObject explosionPrefab;
    public AudioClip clip;

    private AudioSource aud;


    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        Invoke("ActivatePayload", 10f);
    }

    // Update is called once per frame
    void Update()
    {
        // Looks the Player up by tag again on every frame rather than caching it.
        var dis = Vector2.Distance(GameObject.FindGameObjectWithTag("Player").transform.position.ToVector2(), transform.position.ToVector2());

        if (dis > 10f)
        {
            SetVolume(0f);
        }
        else
        {
            // SetVolume still forces 0 when the sfx setting is 0, so full volume only applies with
            // sfx on.
            SetVolume(1f);
        }
    }

    void ActivatePayload()
    {
        gameObject.GetComponent<CircleCollider2D>().enabled = true;

        Instantiate(explosionPrefab, transform.position, transform.rotation);
        if (PlayerPrefs.GetInt("sfx") != 0)
        {
            aud.clip = clip;
            aud.Play();
        }
    }
    private void SetVolume(float vol)
    {
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            vol = 0;
        }
        aud.volume = vol;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
      
        if (collision.gameObject.tag == "Player")
        {
            collision.GetComponent<PlayerController>().TakeDamage(10000f, false);
        }
        else if (collision.gameObject.tag == "Enemy")
        {
            collision.GetComponent<EnemyController>().TakeDamage(10000f);
        }
    }
}
