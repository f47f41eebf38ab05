/*
 * Drives one ability card in a shop list, using PlayerPrefs as the only store. A key named after
 * the ability marks it as owned, "activeAbility" holds the selected ability, and "researchPoints"
 * is the currency. Start takes the card's last child as its button, then SetAbilityCard rebuilds
 * the label, sprite and click handler from those keys. Buying or selecting writes the keys and
 * then refreshes every sibling card, so every sibling must carry this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbillitiesUpgrade : MonoBehaviour
{
    public string abillityName;
    public int cost;
    public Sprite ownedSprite;
    public Sprite selectedSprite;

    Button btn;
    private Transform messageBox;
    void Start()
    {
        btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();
        SetAbilityCard();
    }
    public void SetAbilityCard()
    {
        // Listeners are cleared first because this runs again after each purchase or selection;
        // without it, one click would fire every handler added before.
        btn.onClick.RemoveAllListeners();
        if (PlayerPrefs.HasKey(abillityName))
        {

            if (PlayerPrefs.GetString("activeAbility") == abillityName)
            {
                btn.transform.GetChild(0).GetComponent<Text>().text = "Ability active";
                btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
                btn.interactable = false;
            }
            else

            {
                btn.transform.GetChild(0).GetComponent<Text>().text = "Select ability";
                btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
                btn.onClick.AddListener(SetActiveAbility);
                btn.interactable = true;
            }
        }
        else
        {
            btn.transform.GetChild(0).GetComponent<Text>().text = "Research cost: " + cost;
            btn.onClick.AddListener(Research);
        }



    }

    private void SetCards()
    {
        Transform parent = this.gameObject.transform.parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).GetComponent<AbillitiesUpgrade>().SetAbilityCard();
        }
    }

    void Research()
    {
        int researchPoints = 0;
        if (PlayerPrefs.HasKey("researchPoints"))
        {
            researchPoints = PlayerPrefs.GetInt("researchPoints");
        }
        // A missing points key counts as zero, so any positive cost then opens the MessageBox
        // under the scene root and leaves every key unchanged.
        if (cost > researchPoints)
        {
            messageBox = transform.root.Find("MessageBox");
            messageBox.gameObject.SetActive(true);
            return;

        }
        PlayerPrefs.SetInt(abillityName, 1);
        SetActiveAbility();
        researchPoints = researchPoints - cost;
        PlayerPrefs.SetInt("researchPoints", researchPoints);
        GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
        SetCards();

    }

    void SetActiveAbility()
    {
        PlayerPrefs.SetString("activeAbility", abillityName);
        SetCards();
    }

}
