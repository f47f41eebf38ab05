using UnityEngine;

/*
Sets the rotation of the transition signage on the parent wall segment and on the opposite site
*/

public class TransitionSignage : MonoBehaviour {
    void Start() {
        // The grandparent must carry Tilling. A tile with a right neighbour gets its sign turned
        // 180 degrees.
        if (transform.parent.parent.GetComponent<Tilling>().hasRightTile) {
            transform.eulerAngles = new Vector3(0, 0, 180);
        }
    }
}
