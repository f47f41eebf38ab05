/*
 * Gives a login reward when the main menu starts. The first run grants 100 research points and
 * stores a next-allowed time one day ahead. On later runs, once the current time reaches the
 * stored time, another 100 are added and the stored time moves to one day after now.
 */
using UnityEngine;

public class MainMenuScripts : MonoBehaviour {

	public ResearchPointsDisplay rpd;

	void Start () {
		if (!PlayerPrefs.HasKey ("lastDate")) {
			GetComponent<AdReward> ().ResponseNotif ("Welcome!", "Here is 100 research credits to help you get started with Rogue Drone. \n\nLog in again tomorrow for more free credits!");
			PlayerPrefs.SetInt ("researchPoints", PlayerPrefs.GetInt ("researchPoints") + 100);
			rpd.UpdateResearchPoints ();
			// Stored as text with ToString and read back with TryParse, so both depend on the
			// current culture's date format. The welcome path sets tomorrow, so the daily check
			// below does not also pay out on the first run.
			PlayerPrefs.SetString ("lastDate", System.DateTime.Now.AddDays (1).ToString ());
		}

		System.DateTime lastLogIn;
		System.DateTime allowedNewLogIn;
		if (System.DateTime.TryParse (PlayerPrefs.GetString ("lastDate"), out allowedNewLogIn)) {
			allowedNewLogIn = System.DateTime.Parse (PlayerPrefs.GetString ("lastDate"));
		} else {
			// A value that cannot be parsed pushes this run's check one day ahead, so no reward is
			// given now; the bad value itself is not overwritten.
			allowedNewLogIn = System.DateTime.Now.AddDays (1);
		}

		lastLogIn = System.DateTime.Now;
		if (lastLogIn >= allowedNewLogIn) {
			GetComponent<AdReward> ().ResponseNotif ("Daily streaks", "Welcome back!\n\n100 credits have been added to your funds.\nLog in again tomorrow for more free credits!");

			PlayerPrefs.SetString ("lastDate", lastLogIn.AddDays (1).ToString ());



			PlayerPrefs.SetInt ("researchPoints", PlayerPrefs.GetInt ("researchPoints") + 100);
			rpd.UpdateResearchPoints ();
		}
	}

	public void GoToPaid() {
		// Asks the native bridge to open the store page for the given package id.
		new CallNative ().Call ("goToStore", "com.alriza.rogueDrone", null, null, null, null, null, null);
	}
}
