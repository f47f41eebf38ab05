/*
 * Plays the assigned clip at quarter volume when the Button on this object is clicked, but only
 * while the sfx preference is 1.
 */
using UnityEngine;

public class ClickSFX : MonoBehaviour {

    public AudioClip clip;

	// Use this for initialization
	void Start () {
        var aud = GetComponent<AudioSource>();
        aud.clip = clip;
        aud.volume = 0.25f;

        gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate {
            // Read on every click, so toggling sfx applies at once; a missing key reads as 0 and
            // stays silent.
            if (PlayerPrefs.GetInt("sfx") == 1) aud.Play();
        });
	}
}
