/*
 * Runs the workshop screen. On load it shows a spinner for two seconds and refreshes the points
 * display. It switches between panels by index, where window 0 is home. The home button leaves for
 * the main menu from home, and returns home from anywhere else.
 */
using UnityEngine;
using UnityEngine.UI;

public class Workshop : MonoBehaviour {

	public ResearchPointsDisplay resarchPointsText;
	public Text UrlBar;
	public Image fakeLoadSpinner;
	public Sprite[] homeImages;

	public GameObject[] windows;
	public Button homeBtn;
	public GameObject homeContent;

	/// <summary>
	/// Index into windows of the panel shown; starts at home.
	/// </summary>
	int currentWindow = 0;
	void Start () //Update the research points on the load
	{
		ShowFakeLoadSpinner();
		resarchPointsText.UpdateResearchPoints();

		//UI look for a premium version.
		if (VersionManager.disableAdComponentsSt)
		{
			// When ad components are disabled, the home content is stretched with a new right-edge
			// offset.
			homeContent.GetComponent<RectTransform>().offsetMax = new Vector2(950, 0);
		}
	}

	//HomeButton Callback.
	public void HandleHomeButton()
	{
		if(currentWindow == 0)
			new MenuActions().QuickLoad("MainMenu");
		else
		{
			SwitchWindow(0);
		}
	}

	//Helper method for the window
	public void SwitchWindow(int window)
	{
		// Sprite 1 shows on other windows, sprite 0 on home.
		homeBtn.image.sprite = homeImages[1];
		if (window == 0)
		{
			homeBtn.image.sprite = homeImages[0];
		}

		// Hides the old panel before showing the new one; when both indices match, it stays shown.
		windows[currentWindow].SetActive(false);
		windows[window].SetActive(true);
		currentWindow = window;
	}

	void ShowFakeLoadSpinner()
    {
		fakeLoadSpinner.gameObject.SetActive(true);
		// Invoke looks up the method by name, so renaming HideFakeLoadSpinner stops the spinner
		// from hiding.
		Invoke("HideFakeLoadSpinner", 2);
	}

	void HideFakeLoadSpinner()
    {
		fakeLoadSpinner.gameObject.SetActive(false);
	}
}
