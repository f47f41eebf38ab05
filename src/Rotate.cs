/*
 * Spins the object about z at 45 times rotSpeed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public float rotSpeed;
   

    void Update () {
        transform.Rotate( new Vector3(0f, 0f, 45f) * rotSpeed * Time.deltaTime);
	}
    
}
