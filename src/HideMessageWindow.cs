/*
 * Hides the object it sits on, such as the message box.
 */
using UnityEngine;

public class HideMessageWindow : MonoBehaviour {

	public void HideMessageBox()
	{
		gameObject.SetActive(false);
	}
}
