/*
 * Shows a notification text with a show animation and hides it four seconds after the latest note.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressNotification : MonoBehaviour {

	Animator anim;

	void Start () {
		anim = GetComponent<Animator>();
	}

	public void SetNote(string value){
		transform.GetChild(1).GetComponent<Text>().text = value;
		ShowNote();
	}

	void HideNote(){
		anim.SetTrigger("noteHide");
	}

	void ShowNote(){
		anim.SetTrigger("noteShow");
		// Cancelling the pending hide restarts the four-second window when notes arrive close
		// together.
		CancelInvoke("HideNote");
		Invoke("HideNote", 4f);
	}
}
