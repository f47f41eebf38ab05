/*
 * Handles the back/Escape key. The first press shows a native toast; a second press within six
 * seconds quits the app from MainMenu, or loads MainMenu from any other scene. Presses are ignored
 * while a scene load is running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HardButtonsManager : MonoBehaviour {

	int backPressedCount;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
            MenuActions myMenu = GameObject.Find("GameManager").GetComponent<MenuActions>();
            if (myMenu.isLoading) {
                return;
            }

			string currentScene = SceneManager.GetActiveScene ().name;
			// Each press schedules a reset six seconds later, so the second press has to come
			// within that window to count.
			Invoke ("ResetBack", 6f);
			if (backPressedCount < 1) {
				string message = "Press back again to go to the main menu";
				if (currentScene == "MainMenu") {
					message = "Press back again to exit";
				}
				new CallNative ().Call ("toast", message, null, null, null, null, null, null); 
				backPressedCount++;
			} else {
				MenuActions mas = new MenuActions ();
				if (currentScene == "MainMenu") {
					mas.QuitGame ();
				} else {
					SceneManager.LoadScene ("MainMenu");
				}
			}
		}
	}



	void ResetBack() {
		backPressedCount = 0;
	}
}
