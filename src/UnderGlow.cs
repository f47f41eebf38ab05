/*
 * Runs one underglow card keyed by a string. The string is "none" when getColor is 0, gradcol when
 * rbg is set, and otherwise the hex string of the first child's image colour. "underGlow" stores
 * the active string, and "underGlow" plus the string marks ownership. Purchases and selections
 * write prefs and redraw every sibling card, which must each carry an UnderGlow.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnderGlow : MonoBehaviour {

	public int getColor = 1;
	public int cost;
	public bool rbg;
	Button btn;
	/// <summary>
	/// Shared key suffix; two cards with the same string share ownership and active state.
	/// </summary>
	string color;
	public string gradcol;
	public Sprite ownedSprite;
	public Sprite selectedSprite;


	Transform messageBox;


	void Start()
	{
		if (getColor == 0)
        {
			color = "none";
        }
		else if (rbg)
		{
			color = gradcol;
		}
		else
		{
			// Converted to Color32 before taking its hex string.
			color = ((Color32)transform.GetChild(0).GetComponent<Image>().color).colorToHex();
		}

		// The button is the card's last child; its child 0 is the label and child 1 the image.
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		
		
		// Only the "none" card seeds defaults, and only before any glow is stored.
		if (!PlayerPrefs.HasKey("underGlow") && getColor == 0)
		{
			PlayerPrefs.SetString("underGlow", "none");
			PlayerPrefs.SetInt("underGlownone", 1);
		}


		SetGlowCard(); //Update the card look
	}

	//Set the look for each Glow.
	public void SetGlowCard()
	{
		// Cleared so each redraw holds a single handler.
		btn.onClick.RemoveAllListeners(); //remove the card callbacks

		if (PlayerPrefs.HasKey("underGlow" + color))
		{
			if (PlayerPrefs.GetString("underGlow") == color)
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Glow Active";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
				btn.interactable = false;
			}
			else
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Select Glow";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
				btn.onClick.AddListener(SetActiveGlow);
				btn.interactable = true;
			}
		}
		else
		{
			// Unowned: show the price and wire clicks to Research.
			btn.transform.GetChild(0).GetComponent<Text>().text = "Research cost: " + cost;
			btn.onClick.AddListener(Research);
		}
	}

	void SetCards() //Set the rest of the cards if one changes
	{
		Transform parent = gameObject.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<UnderGlow>().SetGlowCard();
		}
	}

	//Buy the upgrade
	void Research()
	{
		//Find the upgrade
		int currentPoints = 0;

		// No stored balance reads as 0.
		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Sufficient funds?
		if (cost > currentPoints)
		{
			// Not enough points: show the MessageBox and skip every write.
			messageBox = transform.root.Find("MessageBox");
			messageBox.gameObject.SetActive(true);
			return;
		}

		// Redraws before ownership is saved; the closing SetCards shows this card Active.
		SetActiveGlow();

		//Buy the upgrade
		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		PlayerPrefs.SetInt("underGlow"+color, 1);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		SetCards();
	}

	//Set the active upgrade
	void SetActiveGlow()
	{
		PlayerPrefs.SetString("underGlow", color);
		SetCards();
	}
}
