/*
 * Makes the camera follow the player smoothly, keeping the offset it had from the player when the
 * scene started.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public Transform player;
	Vector3 offset;
	public float smoothSpeed = 0.125f;

	void Start () {
		offset = transform.position - player.position;
	}

	void FixedUpdate() {
		Vector3 desiredPos = player.position + offset;
		// Moving a fixed 12.5% of the remaining gap each physics step gives an easing follow: 10
		// units behind becomes 8.75, then about 7.66.
		Vector3 smoothedPos = Vector3.Lerp(transform.position, desiredPos, smoothSpeed);
        transform.position = smoothedPos;
	}
}
