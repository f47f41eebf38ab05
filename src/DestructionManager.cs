/*
 * Destroys its own GameObject deathTime seconds after Start runs.
 */
using UnityEngine;

public class DestructionManager : MonoBehaviour {
    public float deathTime;
    void Start() {
        Destroy(this.gameObject, deathTime);
    }
}
