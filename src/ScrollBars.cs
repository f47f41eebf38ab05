/*
 * At start, sets the element's width to 10 and its height to its previous width.
 */
using UnityEngine;

public class ScrollBars : MonoBehaviour {

	// Use this for initialization
	void Start () {
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(10, rt.sizeDelta.x);
    }
}
