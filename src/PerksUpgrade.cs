/*
 * Runs one perk card keyed by perkName: that key marks ownership, and the string "activePerk"
 * names the selected perk. Nothing seeds a default, so with nothing bought every card shows a
 * research price. Purchases and selections write prefs and redraw every sibling card, which must
 * each carry PerksUpgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerksUpgrade : MonoBehaviour {

	public string perkName;
	public int cost;

	public Sprite ownedSprite;
	public Sprite selectedSprite;

	Button btn;

	Transform messageBox;

	void Start()
	{
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		SetPerkCard(); //Update the card look
	}

	//Set the look for each perk.
	public void SetPerkCard()
	{
		// Cleared so each redraw leaves one handler.
		btn.onClick.RemoveAllListeners(); //remove the perk card callbks

		if (PlayerPrefs.HasKey(perkName))
		{
			if (PlayerPrefs.GetString("activePerk") == perkName)
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "perk active";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
				btn.interactable = false;
			}
			else
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Select perk";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
				btn.onClick.AddListener(SetActivePerk);
				btn.interactable = true;
			}
		}
		else
		{
			// Unowned: show the price and route clicks to Research.
			btn.transform.GetChild(0).GetComponent<Text>().text = "Research cost: " + cost;
			btn.onClick.AddListener(Research);
		}
	}

	void SetCards() //Set the rest of the cards if one changes
	{
		Transform parent = gameObject.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<PerksUpgrade>().SetPerkCard();
		}
	}

	//Buy the upgrade
	void Research()
	{
		//Find the upgrade
		int currentPoints = 0;

		// Absent balance is treated as 0.
		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Sufficient funds?
		if (cost > currentPoints)
		{
			// Too few points: show the MessageBox and return with prefs unchanged.
			messageBox = transform.root.Find("MessageBox");
			messageBox.gameObject.SetActive(true);
			return;
		}

		//Buy the upgrade
		PlayerPrefs.SetInt(perkName, 1);
		// Ownership is written first, so this redraw already shows the card as Active.
		SetActivePerk();

		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		SetCards();
	}

	//Set the active upgrade
	void SetActivePerk()
	{
		PlayerPrefs.SetString("activePerk", perkName);
		SetCards();
        // Logs the stored perk name after the redraw.
        Debug.Log(PlayerPrefs.GetString("activePerk"));
	}
}
