using UnityEngine;

/// <summary>
/// A floor tile of the endless level: when the player enters it, it asks the TileMaker on the main
/// camera for the neighbours it lacks.
/// </summary>
public class Tilling : MonoBehaviour {
    [HideInInspector]
    public bool hasLeftTile;
    [HideInInspector]
    public bool hasRightTile;
    [HideInInspector]
    public Transform thisTransform;

    TileMaker tm;
    float width;

    void Awake() {
        thisTransform = transform;
        tm = Camera.main.GetComponent<TileMaker>();
        // The tile's width is its collider's width times its scale.
        width = GetComponent<BoxCollider2D>().size.x * transform.localScale.x;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            if (!hasRightTile) {
                tm.MakeNewHorizontalTile(1, thisTransform, width);
                hasRightTile = true;
            }
            if (!hasLeftTile) {
                tm.MakeNewHorizontalTile(-1, thisTransform, width);
                hasLeftTile = true;
            }
        }
    }
}
