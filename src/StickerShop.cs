/*
 * Runs one sticker card: "activeSticker" holds the selected id and "stickerOwned" plus an id marks
 * ownership. On first run, with no active sticker stored, sticker 200 is made owned and active.
 * Redraws pick Active, Select or a research price. Purchases and selections write prefs and redraw
 * all sibling cards, which must each have a StickerShop.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerShop : MonoBehaviour {

	public int sticker;
	public int cost;

	public Sprite ownedSprite;
	public Sprite selectedSprite;

	Button btn;

	Transform messageBox;

	void Start()
	{

		// The card's last child is the button; its child 0 is the label and child 1 the image.
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		if (!PlayerPrefs.HasKey("activeSticker"))
		{
			// Seeded only when activeSticker is missing, so a stored selection is never
			// overwritten.
			PlayerPrefs.SetInt("activeSticker", 200);
			PlayerPrefs.SetInt("stickerOwned200", 1);
		}

		SetStickerCard(); //Update the card look
	}

	//Set the look for each Sticker.
	public void SetStickerCard()
	{
		// Fetched again here, so a sibling's redraw works even if this card's Start hasn't run
		// yet.
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		// Avoids stacking handlers across redraws.
		btn.onClick.RemoveAllListeners(); //remove the card callbacks

		if (PlayerPrefs.HasKey("stickerOwned" + sticker))
		{
			if (PlayerPrefs.GetInt("activeSticker") == sticker)
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Sticker Active";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
				btn.interactable = false;
			}
			else
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Select Sticker";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
				btn.onClick.AddListener(SetActiveSticker);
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
			parent.GetChild(i).GetComponent<StickerShop>().SetStickerCard();
		}
	}

	//Buy the upgrade
	void Research()
	{
		//Find the upgrade
		int currentPoints = 0;

		// A missing balance means 0 points.
		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Sufficient funds?
		if (cost > currentPoints)
		{
			// Insufficient points: open the MessageBox and exit without writes.
			messageBox = transform.root.Find("MessageBox");
			messageBox.gameObject.SetActive(true);
			return;
		}

		// Redraws before the owned key exists; the final SetCards picks up the new ownership.
		SetActiveSticker();

		//Buy the upgrade
		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		PlayerPrefs.SetInt("stickerOwned" + sticker, 1);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		SetCards();
	}

	//Set the active upgrade
	void SetActiveSticker()
	{
		PlayerPrefs.SetInt("activeSticker", sticker);
		SetCards();
	}
}
