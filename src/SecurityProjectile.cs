/*
 * Projectile that detaches from its parent on its first frame, so it no longer follows the enemy
 * that spawned it, and flies along its local up at 20 units per second. Any collision destroys it,
 * and hitting an active Player disables the player's weapon. A Decoy trigger also absorbs it.
 */
using UnityEngine;

public class SecurityProjectile : MonoBehaviour
{
    private float speed = 20f;
    public GameObject cantFireParts;

    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        if (transform.parent != null)
        {
            transform.parent = null;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (other.transform.GetComponent<PlayerController>().isActiveAndEnabled)
            {
                other.transform.GetComponent<PlayerController>().DisableWeapon(cantFireParts);
            }
        }

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Decoy")
        {
            Destroy(gameObject);
        }
    }
}
