/*
 * Makes a button open and close a menu panel, swapping its icon, playing a sound and pausing or
 * resuming the game through MenuActions on the "GameManager" object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuToggle : MonoBehaviour {

	public GameObject panel;
	public Sprite MenuToggleOpen;
	public Sprite MenuToggleClose;
	
	public AudioClip menuOpen;
	public AudioClip menuClose;
	MenuActions ma;
	AudioSource aud;
	bool menuHidden = true;

	void Awake () {
		// The AudioSource is fetched only when an open clip is assigned, and PlayAudio relies on
		// it.
		if(menuOpen != null){
			aud = GetComponent<AudioSource>();
		}
	}

	void Start(){
		ma = GameObject.Find("GameManager").GetComponent<MenuActions>();
		gameObject.GetComponent<Button>().onClick.AddListener(TogglePanel);
	}

	public void PlayAudio(AudioClip clip, float volume = 0.7f, float pitch = 1f){
		aud.clip = clip;
		aud.volume = volume;
		aud.pitch = pitch;
		// With effects turned off the clip still plays, only at zero volume.
		if(PlayerPrefs.GetInt("sfx") == 0){
			aud.volume = 0f;
		} 
		aud.Play();
	}

	public void TogglePanel() {
		Image img = gameObject.GetComponent<Image>();
		// menuHidden starts true, so the first press opens the panel.
		if (menuHidden) {
			PlayAudio(menuOpen, 0.3f, 0.9f);
			panel.SetActive(true);
			img.sprite = MenuToggleClose;
			ma.PauseGame();
			menuHidden = false;
		} else {
			PlayAudio(menuClose, 0.3f, 0.9f);
			panel.SetActive(false);
			img.sprite = MenuToggleOpen;
			ma.UnPauseGame();
			menuHidden = true;
		}
	}
}
