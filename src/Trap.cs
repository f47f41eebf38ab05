using UnityEngine;

/*
A spike that can damage both enemies and players
*/
public class Trap : MonoBehaviour {
    public float damage;
    public GameObject sparks;
    public AudioClip[] aud;

    /// <summary>
    /// Sparks and sound play on any collision, not only with enemies or players. aud must hold at
    /// least one clip.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {
        // damage the enemy or the player, depending on the tag
        if (other.gameObject.tag == "Enemy") {
            other.transform.GetComponent<EnemyController>().TakeDamage(damage);
        } else if (other.gameObject.tag == "Player") {
            other.transform.GetComponent<PlayerController>().TakeDamage(damage, false);
        }
        // spawn some spark particles for visual flair
        Object.Instantiate(sparks, other.contacts[0].point, other.transform.rotation);
        // play the sound
        AudioClip audioToPlay = aud[Random.Range(0, aud.Length)];    
        // check if sound is muted, if it is then mute it
        if (PlayerPrefs.GetInt("sfx") == 0) {
            // A missing sfx key also reads 0, so it mutes too.
            GetComponent<AudioSource>().volume = 0;
        }
        GetComponent<AudioSource>().clip = audioToPlay;
        GetComponent<AudioSource>().Play();
    }
}
