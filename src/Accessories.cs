/*
 * Drives one accessory card in a shop list. Ownership is stored under "accessoryOwned" plus the
 * accessory name, and the selection under "activeAccessory". Start picks the last child as the
 * button, seeds defaults and builds the card. Research and SetActiveAccessory write PlayerPrefs
 * and then call SetAccessoryCard on every sibling, each of which must carry this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Accessories: MonoBehaviour {
    public string accesoryName;
    public int cost;
    public Sprite ownedSprite;
    public Sprite selectedSprite;

    Button btn;
    private Transform messageBox;

    void Start()
    {
        
        btn = transform.GetChild(transform.childCount - 1).GetComponent<Button>();
        // On first run an accessory named "none" is made both active and owned, so a card with
        // that name shows as selected instead of offering research.
        if (!PlayerPrefs.HasKey("activeAccessory"))
        {
            PlayerPrefs.SetString("activeAccessory", "none");
            PlayerPrefs.SetInt("accessoryOwnednone", 1);
        }
       
        SetAccessoryCard();
    }
    public void SetAccessoryCard()
    {
        btn.onClick.RemoveAllListeners();
        if (PlayerPrefs.HasKey("accessoryOwned" + accesoryName))
        {

            if (PlayerPrefs.GetString("activeAccessory") == accesoryName)
            {
                btn.transform.GetChild(0).GetComponent<Text>().text = "Accessory Active";
                btn.transform.GetChild(1).GetComponent<Image>().sprite = selectedSprite;
                btn.interactable = false;
            }
            else
            {
                btn.transform.GetChild(0).GetComponent<Text>().text = "Select Accessory";
                btn.transform.GetChild(1).GetComponent<Image>().sprite = ownedSprite;
                btn.onClick.AddListener(SetActiveAccessory);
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
            parent.GetChild(i).GetComponent<Accessories>().SetAccessoryCard();
        }
    }

    void Research()
    {
        int researchPoints = 0;
        if (PlayerPrefs.HasKey("researchPoints"))
        {
            researchPoints = PlayerPrefs.GetInt("researchPoints");
        }
        // With cost 50 and 30 stored points, the MessageBox under the scene root is shown and
        // nothing is spent; with 80 points, 30 remain after the purchase.
        if (cost > researchPoints)
        {
            messageBox = transform.root.Find("MessageBox");
            messageBox.gameObject.SetActive(true);
            return;

        }
        SetActiveAccessory();
        researchPoints = researchPoints - cost;
        PlayerPrefs.SetInt("researchPoints", researchPoints);
        PlayerPrefs.SetString("activeAccessory", accesoryName);
        PlayerPrefs.SetInt("accessoryOwned" + accesoryName, 1);
        GameObject.Find("ResearchPointsText").GetComponent<ResearchPointsDisplay>().UpdateResearchPoints();
        // This refresh runs after both the active and owned keys are written, so every card shows
        // the new state.
        SetCards();

    }

    void SetActiveAccessory()
    {
        PlayerPrefs.SetString("activeAccessory", accesoryName);
        SetCards();
    }

}
