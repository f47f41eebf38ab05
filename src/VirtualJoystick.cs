using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: the pointer's offset from the centre of the stick, over half its size, gives
/// an input from -1 to 1 on each axis, at most 1 long.
/// </summary>
public class VirtualJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
    [HideInInspector]
    public bool isDragging;
    Vector2 input;

    public void OnPointerDown(PointerEventData ped) {
        OnDrag(ped);
    }

    public void OnDrag(PointerEventData ped) {
        RectTransform rt = GetComponent<RectTransform>();
        Vector2 offset = ped.position - rt.position.ToVector2();
        input = new Vector2(offset.x / (rt.sizeDelta.x / 2), offset.y / (rt.sizeDelta.y / 2));
        if (input.magnitude > 1) {
            input = input / input.magnitude;
        }
        isDragging = true;
    }

    public void OnPointerUp(PointerEventData ped) {
        input = Vector2.zero;
        isDragging = false;
    }

    public float Horizontal() {
        return input.x;
    }

    public float Vertical() {
        return input.y;
    }
}
