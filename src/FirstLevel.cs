using UnityEngine;

/*
This script attaches to the block that is created when the player runs over the first tile of the level, and transforms it into a blocked tile
This prevents the player from entering and exiting the game
*/
public class FirstLevel : MonoBehaviour {
    Tilling tile;
    TileMaker tm;

    void Awake() {
        tile = gameObject.GetComponent <Tilling>();
        tm = Camera.main.GetComponent<TileMaker>();
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            // Destroy waits until the end of the frame, so the tile's transform can still be read
            // below.
            Destroy(tile.gameObject);
            Transform last = tile.thisTransform;
            tm.spawnBlockedTile(last);
            // The removed tile no longer counts toward the limit that triggers TileMaker's
            // clearing.
            tm.tileCount--;
        }
    }
}
