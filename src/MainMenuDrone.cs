/*
 * Applies the player's saved drone look from PlayerPrefs to the menu drone's child images: glass,
 * skin, accessory, sticker and under-glow. Children are found by position (0 under-glow, 1 gun, 2
 * body, 3 glass) and by name. For a gradient under-glow, Start fills ugGrad with colours, RBGGrad
 * picks the current and next pair, and Update blends them, calling RBGGrad again each time a blend
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenuDrone : MonoBehaviour {

	public Sprite[]drones, droneGuns, stickers, eyes, backLight;
	public Color[]stickerColours;
	private Color lerpedColor = Color.white;
	private Color currentColor, nextColor;
	List<string> ugGrad = new List<	string>();
	private int currentRbg;
	private bool isRbg;

	// Use this for initialization
	void Start () {
		HandleGlass ();
		if(!PlayerPrefs.HasKey("playerSkin"))
			PlayerPrefs.SetInt("playerSkin", 0);
		transform.GetChild(1).GetComponent<Image>().sprite=droneGuns[PlayerPrefs.GetInt("playerSkin")];
		transform.GetChild(2).GetComponent<Image>().sprite=drones[PlayerPrefs.GetInt("playerSkin")];

		if (PlayerPrefs.HasKey("activeAccessory")&&PlayerPrefs.GetString("activeAccessory")!="none") {
			Debug.Log(PlayerPrefs.GetString("activeAccessory"));
			transform.FindChild("attachments").FindChild(PlayerPrefs.GetString("activeAccessory")).gameObject.SetActive(true);
		}
		// A stored sticker index of 200 means no sticker, so the whole sticker group is hidden
		// instead.
		if (PlayerPrefs.HasKey("activeSticker")&&PlayerPrefs.GetInt("activeSticker")!=200) {
			Transform stickersPar = transform.FindChild("Stickers");
			for (int i = 0; i < 4; i++) {
				Image stickerImg = stickersPar.GetChild(i).GetComponent<Image>();
				stickerImg.sprite=stickers[PlayerPrefs.GetInt("activeSticker")];
				if (PlayerPrefs.HasKey("activeStickerColour")) {
					// Only children 1 and 3 get the saved tint; children 0 and 2 keep their own
					// colour.
					if (i==1||i==3) {
						stickerImg.color=stickerColours[PlayerPrefs.GetInt("activeStickerColour")];
					}
				}
			}
		}else{
			transform.FindChild("Stickers").gameObject.SetActive(false);
		}
		if (PlayerPrefs.HasKey("underGlow")&&PlayerPrefs.GetString("underGlow")!="none") {
			Image ugImg = transform.GetChild (0).GetComponent<Image>();
			ugImg.gameObject.SetActive(true);
			string ugString = PlayerPrefs.GetString("underGlow");
			// Values longer than eight characters are read as dash-separated colours; a value with
			// two dashes gives three entries.
			if (ugString.Length>8) {
				//uglowgrad
				isRbg=true;
				string[] ugs = ugString.Split('-');
				for (int u = 0; u<ugs.Length; u++) {
					ugGrad.Add(ugs[u]);
				}
				RBGGrad();
			}else{
				Color ugCol = ExtensionMethods.hexToColor(ugString);
				ugImg.color=ugCol;
			}
		}
	}
	
	void RBGGrad(){
		t = 0;
		currentColor = ExtensionMethods.hexToColor(ugGrad[currentRbg]);
		// Wraps after the last entry, so with three colours the blends run 0 to 1, 1 to 2, then 2
		// to 0.
		if (currentRbg>=ugGrad.ToArray().Length-1) {
			currentRbg=0;
		}else{
			currentRbg++;
		}
		nextColor = ExtensionMethods.hexToColor(ugGrad[currentRbg]);
	}
	void HandleGlass(){
		if (!PlayerPrefs.HasKey("GlassColour"))
			PlayerPrefs.SetInt("GlassColour",0);
		Transform glassPar = transform.GetChild (3);
		glassPar.GetChild(1).GetComponent<Image>().sprite=eyes[PlayerPrefs.GetInt("GlassColour")];
		glassPar.GetChild(0).GetComponent<Image>().sprite=backLight[PlayerPrefs.GetInt("GlassColour")];
	}
	float t = 0.0f;
	float duration = 3.0f; // This will be your time in seconds.
	// Update is called once per frame
	void Update () {
		if (isRbg) {
			lerpedColor = Color.Lerp(currentColor, nextColor, t);
			transform.GetChild (0).GetComponent<Image>().color=lerpedColor;
			// With duration 3, t reaches 1 after about three seconds, then RBGGrad resets it to 0.
			if (t < 1){
				t += Time.deltaTime/duration; // Sweeps from 0 to 1 in time seconds.
			}else{
				RBGGrad();
			}
		}
	}
}
