/*
 * Makes this object's sprite translucent while an object tagged Player is inside its 2D trigger,
 * and restores opaque white when it leaves.
 */
using UnityEngine;

public class ChangeOpacity : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag == "Player") {
            GetComponent<SpriteRenderer>().color = ExtensionMethods.hexToColor("#FFFFFF9D");
        }
    }

    void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.tag == "Player") {
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }
}
