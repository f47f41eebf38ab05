/*
 * Plays the game music as a looping playlist. On start it removes the object named TitleTheme and
 * picks a random index. Each frame, when nothing is playing and the saved music volume is above
 * zero, it loads the next clip and plays it.
 */
using UnityEngine;

public class GameMusicManager : MonoBehaviour {

	public AudioClip[] clips;

	AudioSource audioSource;
	float vol;
	int nextSong;
    // Use this for initialization
    private void Start()
    {
        Destroy(GameObject.Find("TitleTheme"));
        audioSource = GetComponent<AudioSource>();
        vol = PlayerPrefs.GetFloat("musicVol");

        // GetNextSong advances before it returns, so the first clip played is the one after this
        // random pick.
        nextSong = Random.Range(0, clips.Length);
    }
    // Update is called once per frame
    void Update () {
        if (!audioSource.isPlaying && PlayerPrefs.GetFloat("musicVol") > 0)
        {
            audioSource.clip = clips[GetNextSong()];
            // The volume is read again for each song, so a changed setting takes effect on the
            // next clip.
            audioSource.volume = PlayerPrefs.GetFloat("musicVol");
            audioSource.Play();
        }
    }

    int GetNextSong() {
        
        // Wraps back to the first clip after the last one.
        if(nextSong == clips.Length - 1) {
            nextSong = 0;
        } else {
            nextSong++;
        }

        return nextSong;
    }
}
