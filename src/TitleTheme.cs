/*
 * Plays the title music and keeps one copy alive across scene loads, applying the saved music
 * volume every frame.
 */
using UnityEngine;

public class TitleTheme : MonoBehaviour {

	public AudioClip tiltle;
	TitleTheme instance;
	AudioSource aud;
	float currentMusicTime = 0f;

	void Start () {
		aud = GetComponent<AudioSource>();
		aud.clip = tiltle;
		aud.Play();
		DontDestroyOnLoad(this.gameObject);
		// A copy created by a reloaded scene finds the existing one and destroys itself.
		if(FindObjectsOfType(GetType()).Length > 1){
            Destroy(this.gameObject);
        }
	}
	
	void Update () {
		currentMusicTime = aud.time;
        aud.volume = PlayerPrefs.GetFloat("musicVol");
	}
}
