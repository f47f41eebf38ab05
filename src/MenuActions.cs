/*
 * Handles menu actions and scene changes. GoTo turns a scene name into a Start<Name>Load method,
 * called by name, which loads the target scene in the background; isLoading blocks any further
 * navigation until the scene changes. HandleAd counts game overs in PlayerPrefs and sets showAd
 * when an ad is due, and the loader then holds scene activation until the video ends. Pause, quit
 * and quit-confirmation helpers use Time.timeScale and a native bridge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuActions : MonoBehaviour {

	public Animator LoadAnim;

	[HideInInspector]
	public bool isLoading;
	bool showAd = false;

	public void ResetGame() {
		GameObject.Find ("GameOverScreen").SetActive (false);
		GameObject.Find ("MenuCanvas").SetActive (false);
		HandleAd ();
		// The active scene's name needs a matching Start<Name>Load method, e.g. "Game" maps to
		// StartGameLoad.
		GoTo (SceneManager.GetActiveScene ().name);

	}

	void HandleAd() {
		if (!VersionManager.disableAdComponentsSt) {
            // show video every 3 game overs
			if (PlayerPrefs.GetInt ("lastAd") >= 3) {
                if (Advertisement.IsReady())
                {
                    showAd = true;
                    PlayerPrefs.SetInt("lastAd", 0);
                }
            }
            else {
                int plus = PlayerPrefs.GetInt("lastAd");
                PlayerPrefs.SetInt("lastAd", plus + 1);
            }
		}
	}

	public void GoTo(string sceneName) {
		if (isLoading) {
			return;
		}
		isLoading = true;
		// Unpausing first keeps a frozen time scale from carrying into the load and the new scene.
		UnPauseGame ();
        LoadAnim.SetTrigger ("Show");
		// A 0-second Invoke runs the loader on a later frame, not inside this call.
		Invoke ("Start" + sceneName + "Load", 0f);
	}

	public void QuitGame() {
        UnPauseGame ();
		Application.Quit ();
	}

	public void PauseGame() {
		Time.timeScale = 0;
	}

	public void UnPauseGame () {
		Time.timeScale = 1;
	}

	void StartMainMenuLoad() {
		// remove game over screen when going to main menu
		if(GameObject.Find ("GameOverScreen") != null) {
			GameObject.Find ("GameOverScreen").SetActive (false);
			GameObject.Find ("MenuCanvas").SetActive (false);
			HandleAd ();
		}
		StartCoroutine (AsynchronousLoad ("MainMenu"));
	}

	void StartWorkshopLoad() {
		StartCoroutine (AsynchronousLoad ("Workshop"));
	}

	void StartAreanaLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaPicker"));
	}

	void StartAreanaOneLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaOne"));
	}

	void StartAreanaTwoLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaTwo"));
	}

	void StartAreanaThreeLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaThree"));
	}

	void StartAreanaFourLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaFour"));
	}

	void StartAreanaFiveLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaFive"));
	}

	void StartAreanaDoomLoad() {
		StartCoroutine (AsynchronousLoad ("AreanaDoom"));
	}

	void StartLabAreanaLoad() {
		StartCoroutine (AsynchronousLoad ("LabAreana"));
	}

	void StartExecutiveAreanaLoad() {
		StartCoroutine (AsynchronousLoad ("ExecutiveAreana"));
	}

	void StartBenchmarkLoad() {
		StartCoroutine (AsynchronousLoad ("Benchmark"));
	}

	void StartGameLoad() {
		StartCoroutine (AsynchronousLoad ("Game"));
		
	}

	public void QuickLoad(string scene) {
		if(isLoading) {
			return;
		}
		isLoading = true;
		SceneManager.LoadScene(scene);
	}

	IEnumerator AsynchronousLoad (string scene)
	{
		yield return null;
		// Load scene in background
		AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
		// With activation held back, progress stops at 0.9 until activation is allowed.
		ao.allowSceneActivation = false;
		bool adRequested = false;
		while (! ao.isDone)
		{
			if (ao.progress >= 0.9f) { // finished loading
				if (showAd) { // if ad avail
					// adRequested makes sure the video is requested only once. When it ends, the
					// callback clears showAd and the next loop pass activates the scene.
					if (!adRequested) Advertisement.Show ("video", new ShowOptions () {
						resultCallback = delegate (ShowResult res) {
							// dont show any more videos
							showAd = false;
						}
					}); 
					adRequested = true;
				} else { // no ad
					ao.allowSceneActivation = true;
				}
			}
			yield return null;
		}
	}

	public void QuitWarning() {
		// Once the player has confirmed quitting a single time, later quits skip the dialog.
		if (PlayerPrefs.HasKey ("QuitWarning")) {
			QuitGame ();
		} else {
			// The native dialog replies by calling QuitCallback on the object named GameManager.
			new CallNative ().Call ("confirmation", "Quit Game?", "If you quit you will lose all unsaved progress. \nAre you sure you want to quit?", "Quit", "Cancel", "GameManager", "QuitCallback", null); 
		}
	}

	public void QuitCallback(string var) {
		// Only a reply of "0" quits; it also stores QuitWarning so the dialog is not shown again.
		if (var == "0") {
			PlayerPrefs.SetInt ("QuitWarning", 1);
			QuitGame ();
		}
	}

	public void CopyStoreUrl() {
		// Copies the store link through the native bridge and then confirms it with a toast.
		new CallNative ().Call ("copy", "Rogue Drone", "http://www.alriza.com/roguedrone/", null, null, null, null, null); 
		new CallNative ().Call ("toast", "Url copied to clipboard", null, null, null, null, null, null); 
	}

}
