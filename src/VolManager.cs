/*
 * Toggles global audio between 0.5 and silence from a button, saving the state under "isMuted",
 * where 0 means muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolManager : MonoBehaviour {
	public Sprite volOn;
	public Sprite volOff;
	bool isMuted = false;
	Image img;

	void Start () {
		img = GetComponent<Image>();
		gameObject.GetComponent<Button>().onClick.AddListener(delegate { ToggleAudio(); });
		if(PlayerPrefs.HasKey("isMuted")){
			// Only a saved 0 changes anything at start; otherwise volume and icon stay as they
			// are.
			if(PlayerPrefs.GetFloat("isMuted") == 0){
				SetAudio(false);
			}
		}
	}

	void ToggleAudio () {
		if(isMuted){
			SetAudio(true);
		} else {
			SetAudio(false);
		}

	}

	public void SetAudio(bool on){
		if(on){
			AudioListener.volume = 0.5f;
			img.sprite = volOn;
			PlayerPrefs.SetFloat("isMuted", 0.5f);
            isMuted = false;
		} else {
			AudioListener.volume = 0;
			img.sprite = volOff;
			PlayerPrefs.SetFloat("isMuted", 0);
            isMuted = true;
		}
		
	}
}
