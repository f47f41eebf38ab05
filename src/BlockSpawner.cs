using UnityEngine;

public class BlockSpawner : MonoBehaviour {
    public GameObject[] blocks;

    void Start() {
        // picks whether it will spawn or not
        int rand = Random.Range(0, 2);
        // The integer Random.Range excludes its upper bound, so this is a 50/50 pick.
        if (rand == 1) {
            // enables both sprites
            blocks[0].SetActive(true);
            blocks[1].SetActive(true);
        }
    }
}
