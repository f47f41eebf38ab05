/*
 * Runs one paint card: "playerSkin" stores the active index and "playerSkinOwned" plus an index
 * marks ownership. Start seeds paint 0 as owned and active. Each redraw picks Active, Select or a
 * research price. Any purchase or selection rewrites prefs and then redraws all sibling cards,
 * which must each carry a Paint.
 */
using UnityEngine;
using UnityEngine.UI;

public class Paint : MonoBehaviour {

	public int paint;
	public int cost;

	public Sprite ownedSprite;
	public Sprite selectedSprite;

	Button btn;

	Transform messageBox;

	void Start()
	{

		// The card's last child is the button; its children 0 and 1 are label and image.
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();

		if(!PlayerPrefs.HasKey("playerSkin")){
			PlayerPrefs.SetInt("playerSkin", 0);
		}
		if(!PlayerPrefs.HasKey("playerSkinOwned"+0)){
			PlayerPrefs.SetInt("playerSkinOwned"+0, 1);
		}
		SetPaintCard(); //Update the card look
	}

	//Set the look for each Paint.
	public void SetPaintCard()
	{
		// Dropping old listeners keeps one handler per redraw.
		btn.onClick.RemoveAllListeners();

		if (PlayerPrefs.HasKey("playerSkinOwned" + paint))
		{
			if (PlayerPrefs.GetInt("playerSkin") == paint)
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Paint Active";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
				btn.interactable = false;
			}
			else
			{
				btn.transform.GetChild(0).GetComponent<Text>().text = "Select Paint";
				btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
				btn.onClick.AddListener(SetActivePaint);
				btn.interactable = true;
			}
		}
		else
		{
			// Unowned cards get Research as their only handler.
			btn.transform.GetChild(0).GetComponent<Text>().text = "Research cost: " + cost;
			btn.onClick.AddListener(Research);
		}
	}

	void SetCards() //Set the rest of the cards if one changes
	{
		Transform parent = gameObject.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<Paint>().SetPaintCard();
		}
	}

	//Buy the upgrade
	void Research()
	{
		//Find the upgrade
		int currentPoints = 0;

		// No stored balance means 0 points.
		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Sufficient funds?
		if (cost > currentPoints)
		{
			// Short of points: show the root's MessageBox and stop before any write.
			messageBox = transform.root.Find("MessageBox");
			messageBox.gameObject.SetActive(true);
			return;
		}

		// Redraws before ownership is stored; the closing SetCards sees the owned key and marks
		// this card Active.
		SetActivePaint();

		//Buy the upgrade
		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		PlayerPrefs.SetInt("playerSkinOwned" + paint, 1);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		SetCards();
	}

	//Set the active upgrade
	void SetActivePaint()
	{
		PlayerPrefs.SetInt("playerSkin", paint);
		SetCards();
	}
}
