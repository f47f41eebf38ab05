/*
 * Counts visits to the main menu and asks for a rating through a native dialog when the count
 * reaches a saved threshold, first 20. The answer comes back to RateCallback: "0" opens the store
 * page and stops asking, "1" stops asking, and anything else moves the threshold 20 visits later.
 */
using UnityEngine;

public class RatingDialog : MonoBehaviour {

	int timesOnMainMenu;
	int timeToAsk;

	void Start () {
		if(VersionManager.disableAdComponentsSt) return;
		if(!PlayerPrefs.HasKey("dontAskForRate")){
			if(PlayerPrefs.HasKey("timesOnMainMenu")){
				timesOnMainMenu = PlayerPrefs.GetInt("timesOnMainMenu");
				timeToAsk = PlayerPrefs.GetInt("timeToAsk");
			} else {
				timesOnMainMenu = 0;
				timeToAsk = 20;
				PlayerPrefs.SetInt("timeToAsk", timeToAsk);

			}
				timesOnMainMenu++;
				// Equality is checked, so the dialog appears only on the exact visit, e.g. visit
				// 20, then 40 after "Later".
				if(timesOnMainMenu == timeToAsk){
					new CallNative().Call("confirmation", "Enjoying Rogue Drone?", "Would you like to give Rogue Drone a rating on the app store?", "Rate", "No", "MainMenuScripts", "RateCallback", "Later");
				}
			
		}
		// Stores the count; when asking is off it writes the field's starting 0.
		PlayerPrefs.SetInt("timesOnMainMenu", timesOnMainMenu);
	}

	public void RateCallback(string val){
		if(val == "0"){
			if(VersionManager.isPaidVersionSt){
				new CallNative().Call("goToStore", "com.example.rogueDrone");
			} else {
				new CallNative().Call("goToStore", "com.example.rogueDroneFree");
			}
			
			PlayerPrefs.SetInt("dontAskForRate", 1);
		} else if (val == "1"){
			PlayerPrefs.SetInt("dontAskForRate", 1);
		} else {
			PlayerPrefs.SetInt("timeToAsk", (timeToAsk + 20));
		}
	}
}
