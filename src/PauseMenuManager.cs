/*
 * Fills the pause panel with the current time, kills and score from GameManager each time it is
 * shown, and lets the difficulty be changed only once. Children are found by index: 0–2 each hold
 * a label at child 1, 3 is the dropdown, 4 is the warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuManager : MonoBehaviour {

	Text pauseMenuKills;
	Text pauseMenuScore;
	Text pauseMenuTime;
	Dropdown diff;
	int timesChanged;
	GameObject warningText;
	GameManager gm;

	void OnEnable () {
		// References and the listener are set up on the first enable only, so repeated pauses do
		// not stack listeners.
		if(gm == null){
			gm = GameObject.Find("GameManager").GetComponent<GameManager>();
			pauseMenuTime = transform.GetChild(0).GetChild(1).GetComponent<Text>();
			pauseMenuKills = transform.GetChild(1).GetChild(1).GetComponent<Text>();
			pauseMenuScore = transform.GetChild(2).GetChild(1).GetComponent<Text>();
			diff = transform.GetChild(3).GetComponent<Dropdown>();
			warningText = transform.GetChild(4).gameObject;
			if(timesChanged < 1) warningText.SetActive(false);
			// The saved value is set before the listener is attached, so it does not count as a
			// change.
			diff.value = PlayerPrefs.GetInt("gameDifficulty");
			diff.onValueChanged.AddListener(delegate { ChangeDifficulty(); });
		}

		
		pauseMenuKills.text = " " + gm.enemiesKilled;
		pauseMenuScore.text = gm.score.ToString();
		pauseMenuTime.text = Mathf.Round(gm.gameTimer) + "s";
	}

	void ChangeDifficulty(){
		// After one change the dropdown is locked and the new difficulty is saved, with a warning
		// shown.
		if(timesChanged == 1) return;
		timesChanged++;
		diff.interactable = false;
		PlayerPrefs.SetInt("gameDifficulty", diff.value);
		warningText.SetActive(true);
	}
}
