/*
 * Drives one shop card for a colour kept in PlayerPrefs: "GlassColour" holds the active index, and
 * "GlassColour" plus an index marks it owned. Start seeds index 0 as owned and active. The card
 * then shows Active, Select or a research price. Buying or selecting writes prefs and redraws
 * every sibling card, so each sibling needs an EyeColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeColor : MonoBehaviour {

	public int cost;
	public int color;

	public Sprite ownedSprite;
	public Sprite selectedSprite;

	Button btn;

	Transform messageBox;

	void Start()
	{
		// The button is the card's last child; its child 0 holds the label and child 1 the image.
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		if (!PlayerPrefs.HasKey("GlassColour"))
		{
			PlayerPrefs.SetInt("GlassColour", 0);
		}
		if (!PlayerPrefs.HasKey("GlassColour" + 0))
		{
			PlayerPrefs.SetInt("GlassColour" + 0, 1);
		}

		SetColorCard(); //Update the card look
	}

	//Set the look for each color.
	public void SetColorCard()
	{
		// Cleared first so repeated redraws don't stack click handlers.
		btn.onClick.RemoveAllListeners(); //remove the card callbacks

		if (PlayerPrefs.HasKey("GlassColour" + color))
		{
			if (PlayerPrefs.GetInt("GlassColour") == color)
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Color Active";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
				btn.interactable = false;
			}
			else
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Select Color";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
				btn.onClick.AddListener(SetActiveColor);
				btn.interactable = true;
			}
		}
		else
		{
			btn.transform.GetChild(0).GetComponent<Text>().text = "Research cost: " + cost;
			btn.onClick.AddListener(Research);
		}
	}

	void SetCards() //Set the rest of the cards if one changes
	{
		Transform parent = gameObject.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<EyeColor>().SetColorCard();
		}
	}

	//Buy the upgrade
	void Research()
	{
		//Find the upgrade
		int currentPoints = 0;

		// A missing balance counts as 0.
		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Sufficient funds?
		if (cost > currentPoints)
		{
			// Not enough points: open the MessageBox under the scene root and leave prefs
			// untouched.
			messageBox = transform.root.Find("MessageBox");
			messageBox.gameObject.SetActive(true);
			return;
		}

		// This redraw runs before ownership is saved; the final SetCards redraws after it exists
		// so this card shows Active. Example: cost 50 and balance 120 leave 70.
		SetActiveColor();

		//Buy the upgrade
		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		PlayerPrefs.SetInt("GlassColour" + color, 1);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		SetCards();
	}

	//Set the active upgrade
	void SetActiveColor()
	{
		PlayerPrefs.SetInt("GlassColour", color);
		SetCards();
	}
}
