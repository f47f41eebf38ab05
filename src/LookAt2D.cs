using UnityEngine;

/*
Used to make a game object (a turrent) face the target (the player)
And optionaly give an offset if the direction the turrent is facing
defaults to looking right
*/

public class LookAt2D : MonoBehaviour {
    // rotate a transform to face a target, and add an Optional offset for up or down
	public static void LookAt(Transform transform, Vector2 target, float offset = 0f) {
        var pos = transform.position;
        Vector2 direction = target - (Vector2)pos;
        // Degrees from the +x axis; a target straight above gives 90. The offset is for sprites
        // not drawn facing right.
        float rot = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rot+offset, Vector3.forward);
    }
}
