/*
 * Places one copy of turrentObject at the position and rotation of each turrentBase transform when
 * the scene starts, but only if the GameManager allows spawns.
 */
using UnityEngine;

public class turrentSpawner : MonoBehaviour {
    public Object turrentObject;
    public Transform[] turrentBase;
    public GameManager gm;
    
    // Start is called before the first frame update
    void Start() {
        if (gm.SpawnsAllowed()) {
            for (int i = 0; i < turrentBase.Length; i++) {
                Instantiate(turrentObject, turrentBase[i].position, turrentBase[i].rotation);
            }
        }
    }
}
