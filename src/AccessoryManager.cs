/*
 * Reads the saved "activeAccessory" choice at start and shows the matching "Accessory_" child,
 * unless the choice is "none".
 */
using UnityEngine;

public class AccessoryManager : MonoBehaviour {

	void Start () {
		if(PlayerPrefs.HasKey("activeAccessory")){
			if(PlayerPrefs.GetString("activeAccessory") != "none"){
				transform.FindChild("Accessory_" + PlayerPrefs.GetString("activeAccessory")).gameObject.SetActive(true);
			}
		}
	}
}
