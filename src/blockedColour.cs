using UnityEngine;

/*
Used to set the color of a blocked tile to various another
*/
public class blockedColour : MonoBehaviour {
    public Color officeFloorColour;
    public Color hardFloorColour;
    public Color warehouseFloorColour;
    public Color labFloorColour;
    public Color prehardFloorColour;
    public Color executiveFloorColour;
    public Color factoryFloorColour;
    public Color garbageFloorColour;
    public void SetFloorColor(Color floorColour) {
        // Needs at least two children with SpriteRenderers, and both get the same colour.
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = floorColour;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = floorColour;
    }
}
