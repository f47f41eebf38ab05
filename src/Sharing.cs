/*
 * Hides the share panel at start and shows it when the share button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sharing : MonoBehaviour {

	public Button shareButton;

	void Start () {
		gameObject.SetActive(false);
		shareButton.onClick.AddListener(delegate { gameObject.SetActive(true);});
	}
}
