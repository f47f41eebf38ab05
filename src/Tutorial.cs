/*
 * Runs a paused slide-show tutorial on first play. Each call to NextSlide shows text, header and
 * image at the same index and hides the previous image. On the last slide the button reads "Ready"
 * and a difficulty dropdown appears; the next press calls EndTut, which records completion,
 * resumes time and removes the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {

	public GameObject[] tutImage;
	public string[] tutText;
	public string[] tutHeader;
	public Text tutTextBox;
	public Text header;
	public Text difText;
	public Button nextButton;
	public Dropdown dif;
	int tutNo;

	void Start () {

		if(PlayerPrefs.HasKey("completedTut")){
			EndTut();
		} else {
			// Difficulty defaults to 1 on screen, and it is saved only if the player changes it.
			dif.value = 1;
			dif.onValueChanged.AddListener(delegate { PlayerPrefs.SetInt("gameDifficulty", dif.value); });
			tutNo = 0;
			NextSlide();
			Time.timeScale = 0;
		} 



	}
	
	public void NextSlide(){
		// With three slides: Start shows 0, presses show 1 and 2, and the fourth press ends the
		// tutorial.
		if(tutNo == tutText.Length){
			EndTut();
		} else {
			if(tutNo > 0){
				tutImage[(tutNo - 1)].SetActive(false);
			}
			tutTextBox.text = tutText[tutNo];
			header.text = tutHeader[tutNo];
			tutImage[tutNo].SetActive(true);
			if(tutNo == (tutText.Length - 1)){
				nextButton.GetComponentInChildren<Text>().text = "Ready";
				dif.gameObject.SetActive(true);
				difText.gameObject.SetActive(true);
			}
			tutNo++;
		}
	}

	public void EndTut() {
		PlayerPrefs.SetInt("completedTut", 1);
		Time.timeScale = 1;
		Destroy(gameObject);
	}
}
