/*
 * Dresses the player sprite at start from saved choices: eye and backlight sprites, stickers with
 * an optional tint, and an underglow that is either one colour or a cycling gradient. The
 * hierarchy is addressed by child index: 0 is the underglow, 1 holds four sticker renderers, and 2
 * holds backlight (0) and eyes (1). RBGGrad and Update share currentRbg, t and the two colours to
 * keep the gradient cycling. IsDead stops that cycle and swaps everything to the dead look.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DecorManager : MonoBehaviour {

	public Sprite[] stickers;
	public Color[] strickerColours;
	public Sprite[] eyes;
	public Sprite[] deadEyes;
	public Sprite[] backLight;
	public Sprite[] backLightDead;
	Color currentColor;
	Color nextColor;
	int currentRbg;
	/// <summary>
	/// Colour strings of the underglow gradient, in the order they are cycled.
	/// </summary>
	List<string> ugGrad = new List<string>();
	bool isRbg;
	bool isDead;
	float t;
	float duration = 3f;
	Color lerpedColor = Color.white;
	

	void Start () {
		HandleGlass();
		HandleStickers();
		if(PlayerPrefs.HasKey("underGlow")){
			if(PlayerPrefs.GetString("underGlow") != "none"){
				Transform child = transform.GetChild(0);
				child.gameObject.SetActive(true);
				string ugColour = PlayerPrefs.GetString("underGlow");
				// A string longer than 8 characters is treated as a dash-separated list of
				// colours; a shorter one is parsed as a single colour.
				if(ugColour.Length > 8){
					isRbg = true;
					string[] colours = ugColour.Split('-');
					for (int i=0;i<colours.Length;i++) {
						ugGrad.Add(colours[i]);
					}
					// Seeds the first colour pair so Update has something to blend.
					RBGGrad();
				} else {
					Color col = ExtensionMethods.hexToColor(ugColour);
					child.GetComponent<SpriteRenderer>().color = col;
				}
				
			}
		}
	}

	void HandleGlass(){
		if(PlayerPrefs.HasKey("GlassColour")){
			Transform eyesC = transform.GetChild(2);
			eyesC.GetChild(1).GetComponent<SpriteRenderer>().sprite = eyes[PlayerPrefs.GetInt("GlassColour")];
			eyesC.GetChild(0).GetComponent<SpriteRenderer>().sprite = backLight[PlayerPrefs.GetInt("GlassColour")];
		}
	}

	void HandleDeadGlass(){
		// Falls back to index 0 when no glass colour was saved, so a dead look is always applied.
		int GlassColour = 0;
		if(PlayerPrefs.HasKey("GlassColour")){
			GlassColour = PlayerPrefs.GetInt("GlassColour");
		}
		Transform eyesC = transform.GetChild(2);
		eyesC.GetChild(1).GetComponent<SpriteRenderer>().sprite = deadEyes[GlassColour];
		eyesC.GetChild(0).GetComponent<SpriteRenderer>().sprite = backLightDead[GlassColour];
	}

	void HandleStickers () {
		if(PlayerPrefs.HasKey("activeSticker")){
			// The value 200 skips all sticker setup.
			if(PlayerPrefs.GetInt("activeSticker") != 200){
				Transform childOne = this.transform.GetChild(1);
				for (int i = 0; i < 4; i++) {
					SpriteRenderer sRend = childOne.GetChild(i).GetComponent<SpriteRenderer>();
					sRend.sprite = stickers[PlayerPrefs.GetInt("activeSticker")];
					if(PlayerPrefs.HasKey("activeStickerColour")){
						// Only the first two of the four stickers get the tint, written to all
						// three colour properties of their material.
						if(i < 2){
							sRend.material.SetColor("_Color", strickerColours[PlayerPrefs.GetInt("activeStickerColour")]);
							sRend.material.SetColor("_Color2", strickerColours[PlayerPrefs.GetInt("activeStickerColour")]);
							sRend.material.SetColor("_Color3", strickerColours[PlayerPrefs.GetInt("activeStickerColour")]);
						}
					}

				}

				// For these two skin values, stickers 1 and 2 are hidden after being set.
				if(PlayerPrefs.GetInt("playerSkin") == 20 || PlayerPrefs.GetInt("playerSkin") == 22){
					childOne.GetChild(1).gameObject.SetActive(false);
					childOne.GetChild(2).gameObject.SetActive(false);
				}

			}
		}
	}

	/// <summary>
	/// Loads the colour at currentRbg, then advances and wraps the index to take the next one; with
	/// three colours the blends run 0→1, 1→2, 2→0.
	/// </summary>
	void RBGGrad(){
		t = 0;
		currentColor = ExtensionMethods.hexToColor(ugGrad[currentRbg]);
		if(currentRbg >= (ugGrad.ToArray().Length - 1)){
			currentRbg = 0;
		} else {
			currentRbg++;
		}
		nextColor = ExtensionMethods.hexToColor(ugGrad[currentRbg]);
	}

	void Update () {
		if(isDead) return;
		if(isRbg){
			lerpedColor = Color.Lerp(currentColor, nextColor, t);
			transform.GetChild(0).GetComponent<SpriteRenderer>().color = lerpedColor;
			// t grows by deltaTime/3, so each blend lasts about three seconds; once t reaches 1,
			// RBGGrad resets it and moves to the next pair.
			if(t < 1){
				t += (Time.deltaTime / duration);
			} else {
				RBGGrad();
			}
		}
	}

	/// <summary>
	/// Hides the underglow and all four stickers and loads the dead eye sprites; isDead also
	/// freezes the gradient in Update.
	/// </summary>
	public void IsDead(bool val){
		isDead = val;
		transform.GetChild(0).gameObject.SetActive(false);
		Transform childOne = this.transform.GetChild(1);
		HandleDeadGlass();
		for (int i = 0; i < 4; i++) {
			childOne.GetChild(i).gameObject.SetActive(false);
		}
	}
}
