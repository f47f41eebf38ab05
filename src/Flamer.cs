/*
 * Flamethrower behaviour for living enemies. Each frame it circle-casts 3 units along
 * -transform.right and starts the flame particles and sound when the Player is hit, stopping them
 * otherwise. While the flames run, a Player inside this object's trigger takes stats.damage on
 * every trigger-stay step. A jammer on the player suspends both the flames and the damage.
 */
using UnityEngine;

public class Flamer : MonoBehaviour
{
    private EnemyController con;

    public LayerMask lm;
    public ParticleSystem part;
    public AudioClip[] flamerSounds;

    bool isPlayingParts;

    void Awake()
    {
        con = GetComponent<EnemyController>();
    }

    void Update()
    {
        if (!con.isDead)
        {

            if (con.GetPlayer().GetComponent<PlayerController>().jammerActive)
            {
                return;
            }
            RaycastHit2D hit = Physics2D.CircleCast(transform.position, 1.2f, -transform.right, 3f, lm);

            if (hit != null && hit.collider != null && hit.collider.tag == "Player")
            {
                // isPlayingParts keeps the particles and sound from restarting on every frame
                // while the player stays in range.
                if (!isPlayingParts)
                {
                    part.Play();
                    isPlayingParts = true;
                    con.PlayAudio(flamerSounds[1]);
                }
            }
            else
            {
                part.Stop();

                if (con.isAudioPlaying())
                {
                    con.StopAudio();
                    if (isPlayingParts)
                    {
                        con.PlayAudio(flamerSounds[1]);
                    }
                }
                isPlayingParts = false;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (con.GetPlayer().GetComponent<PlayerController>().jammerActive)
        {
            return;
        }
        // Damage is applied once per OnTriggerStay2D call, so the total grows with contact time.
        // flamerSounds[0] plays only when no other clip is playing.
        if (collision.gameObject.tag == "Player" && isPlayingParts)
        {
            collision.gameObject.GetComponent<PlayerController>().TakeDamage(con.GetStats().damage, false);
            if (!con.isAudioPlaying())
            {

                con.PlayAudio(flamerSounds[0]);
            }
        }
    }
}
