/*
 * Turns the object each physics step toward the mouse position in world space, easing in with a
 * spherical blend.
 */
using UnityEngine;

public class LookAtCursor : MonoBehaviour {

	public float offset;
	public float rotSpeed = 5;

	void FixedUpdate () {
		Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        // Atan2 gives the aim angle in degrees, and offset corrects for the sprite's own facing.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - offset;
        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        // With rotSpeed 5 and a 0.02 s step, each step covers 10% of the remaining turn.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rotSpeed * Time.deltaTime);
	}
}
