using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card for a sticker colour; there is no ownership key, so every non-active card charges its
/// cost again on each click.
/// </summary>
public class StickerColour : MonoBehaviour {

	public int stickerColour;
	public int cost;

	Button btn;

	Transform messageBox;

	void Start()
	{
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		if (!PlayerPrefs.HasKey("activeStickerColour"))
		{
			PlayerPrefs.SetInt("activeStickerColour", 0);
		}

		SetStickerColourCard(); //Update the card look
	}

	//Set the look for each color.
	public void SetStickerColourCard()
	{
		// The button is fetched again here, since a sibling may refresh this card before its own
		// Start has run.
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		btn.onClick.RemoveAllListeners(); //remove the card callbacks

		// The active card is tinted orange and has no listener; the others are tinted light grey.
		if (PlayerPrefs.GetInt("activeStickerColour") == stickerColour)
		{
			GetComponent<Image>().color = "FF6400FF".hexToColor();
		}
		else
		{
			GetComponent<Image>().color = "EEEEEEFF".hexToColor();
			btn.onClick.AddListener(Research);
		}
	}

	/// <summary>
	/// Every sibling under the same parent must carry a StickerColour, or GetComponent returns null
	/// here.
	/// </summary>
	void SetCards() //Set the rest of the cards if one changes
	{
		Transform parent = gameObject.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<StickerColour>().SetStickerColourCard();
		}
	}

	//Buy the upgrade
	void Research()
	{
		//Find the upgrade
		int currentPoints = 0;

		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Sufficient funds?
		if (cost > currentPoints)
		{
			messageBox = transform.root.Find("MessageBox");
			messageBox.gameObject.SetActive(true);
			return;
		}

		SetActiveStickerColour();

		//Buy the upgrade
		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		SetCards();
	}

	//Set the active upgrade
	void SetActiveStickerColour()
	{
		PlayerPrefs.SetInt("activeStickerColour", stickerColour);
		SetCards();
	}
}
