using UnityEngine;


/// <summary>
/// A missing playerSkin key is set to 0 before the sprite is read, and the index must be within
/// skins.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]

public class SkinManager : MonoBehaviour {
    public Sprite[] skins;
    public Sprite[] deadSkins;

	// Use this for initialization
	void Start () {
        // if no skin has been set to 0
        if (!PlayerPrefs.HasKey("playerSkin"))
        {
            PlayerPrefs.SetInt("playerSkin", 0);
        }
        GetComponent<SpriteRenderer>().sprite = skins[PlayerPrefs.GetInt("playerSkin")];
	
	}
	

}
