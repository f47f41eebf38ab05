using UnityEngine;
using UnityEngine.UI;

public class AdReward : MonoBehaviour {

	public GameObject notificationWindow;

	/// <summary>
	/// Shows the notification window with the header in its first Text and the message in its
	/// second; the window's HideMessageWindow closes it.
	/// </summary>
	public void ResponseNotif(string header, string message) {
		notificationWindow.transform.GetChild (0).GetComponent<Text> ().text = header;
		notificationWindow.transform.GetChild (1).GetComponent<Text> ().text = message;
		notificationWindow.SetActive (true);
	}
}
