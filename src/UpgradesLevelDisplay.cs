using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A levelled upgrade card: the level is stored under upgradeName and starts at 1.
/// </summary>
public class UpgradesLevelDisplay : MonoBehaviour {

	public string upgradeName; //Name of the upgrade i.e. the name in prefs
	public int baseUpgradeCost; //The cost

	int cost;
	Button btn;
	Transform messageBox;

	int level = 1; //The current level

	void Start()
	{
		btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();
		btn.onClick.AddListener(AddLevel);

		SetCards();
	}

	//Show the level of the current upgrade
	void SetCards()
	{
		if (PlayerPrefs.HasKey(upgradeName))
		{
			level = PlayerPrefs.GetInt(upgradeName);
		}
		// Cost doubles per level and then steps up at level 5: with a base of 10, level 4 costs 80
		// and level 5 costs 200.
		if (level < 5) cost = baseUpgradeCost * (level * 2);
		else cost = baseUpgradeCost * (level * 4);

		btn.transform.GetChild(0).GetComponent<Text>().text = "Upgrade cost: " + cost.ToString();

		// Level 10 is the cap; the listener stays attached, so only the disabled button blocks
		// further purchases.
		if(level == 10)
        {
			btn.interactable = false;
			btn.transform.GetChild(0).GetComponent<Text>().text = "Fully upgraded";
        }

		// The bar is the second-to-last child and needs at least as many children as the maximum
		// level.
		Transform levelBar = transform.GetChild(transform.childCount - 2);
		int i = 0;
		// Segments are only ever whitened, never reset, so the bar cannot show a level going down.
		while (i < level)
		{
			levelBar.GetChild(i).GetComponent<Image>().color = Color.white;
			i++;
		}
	}
		
	//Buy the upgrade
	void AddLevel()
	{
		//Find the upgrade
		int currentPoints = 0;
	
		if (PlayerPrefs.HasKey("researchPoints"))
		{
			currentPoints = PlayerPrefs.GetInt("researchPoints");
		}

		//Do they have enough money
		if (cost > currentPoints)
		{
			messageBox = transform.root.Find("MessageBox"); //Show the message box to tell the player they don't have enough
			messageBox.gameObject.SetActive(true);
			return;
		}

		// The cost from the last SetCards is charged, so SetCards must run before the first click.
		PlayerPrefs.SetInt(upgradeName, level + 1);

		//Buy the upgrade
		currentPoints -= cost;
		PlayerPrefs.SetInt("researchPoints", currentPoints);
		GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
		
		SetCards();
	}
}
