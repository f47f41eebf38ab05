using UnityEngine;

public class IconPreview : MonoBehaviour {

	public Sprite[] icons;

	GameObject icon;
	// Use this for initialization
	void Awake () {
		// Makes one child Image per sprite at Awake, named icon0, icon1 and so on.
		for (int i = 0; i < icons.Length; i++) {
			icon = new GameObject("icon"+i);
			icon.transform.SetParent(this.gameObject.transform);
			icon.AddComponent<RectTransform>();
			icon.AddComponent<UnityEngine.UI.Image>();
			icon.GetComponent<UnityEngine.UI.Image>().sprite = icons[i];

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
