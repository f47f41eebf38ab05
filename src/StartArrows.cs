using UnityEngine;

/*
This script is added onto the first tile of the game mode. It will disable the arrows message after the player moves a tile or two
*/

public class StartArrows : MonoBehaviour {
    GameObject player;
    Vector2 playerPos;
    void Awake() {
        player = GameObject.Find("Player");
        // Captured in Awake. Any later change in x or y hides the arrows for good, since an
        // inactive object stops updating.
        playerPos = player.transform.position.ToVector2();
    }
    void Update() {
        if (playerPos != player.transform.position.ToVector2()) {
            gameObject.SetActive(false);
        }
    }
}
