/*
 * Sets up the settings panel. On first run it writes default music, effects and FPS settings and
 * picks a quality level from system memory. It wires each control to a handler that saves it to
 * PlayerPrefs, loads the saved values into the controls, hides the panel, and lets the settings
 * button show it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {

	public Slider musicVol;
	public Toggle musicToggle;
	public Toggle sfxToggle;
	public Toggle fpsToggle;
	public Dropdown qualityDD;
	public Button settingsButton;
	public GameObject FPSCounter;

	void Start () {
		if (!PlayerPrefs.HasKey("settingsInit")){
			PlayerPrefs.SetFloat("musicVol", 0.2f);
			PlayerPrefs.SetInt("sfx", 1);
			PlayerPrefs.SetInt("fpsCounter", 0);
			// systemMemorySize is in megabytes: under 1100 gives level 1, 1100–1499 gives 3,
			// 1500–1999 gives 4, and 2000 or more gives 5; e.g. 1800 MB picks 4.
			if(SystemInfo.systemMemorySize < 1100){
				QualitySettings.SetQualityLevel(1, false);
			} else if (SystemInfo.systemMemorySize >= 2000){
				QualitySettings.SetQualityLevel(5, false);
			} else if (SystemInfo.systemMemorySize >= 1500){
				QualitySettings.SetQualityLevel(4, false);
			} else {
				QualitySettings.SetQualityLevel(3, false);
			}
			
			PlayerPrefs.SetInt("quality", QualitySettings.GetQualityLevel());
			PlayerPrefs.SetInt("settingsInit", 1);
		}
		// The dropdown is set before its listener is added, so loading it does not apply the
		// quality again.
		qualityDD.value = PlayerPrefs.GetInt("quality");
		qualityDD.onValueChanged.AddListener(delegate { SetQualityLevel(qualityDD.value); });
		musicVol.onValueChanged.AddListener(delegate { SetMusicVolume(); });
		sfxToggle.onValueChanged.AddListener(delegate { SetSFX(); });
		// Switching music on with the slider at 0 restores 0.2, switching it off zeroes the
		// slider, and either way SetMusicVolume saves the result.
		musicToggle.onValueChanged.AddListener(delegate { 
			if(musicToggle.isOn){
				if(musicVol.value == 0) musicVol.value = 0.2f;
			} else {
				musicVol.value = 0f;
			}
			SetMusicVolume();
		});
		fpsToggle.onValueChanged.AddListener(delegate { SetFPSCounter(); });
		
		
		// These run after the listeners are attached, so any change from the controls' default
		// state also runs the handlers, e.g. showing the FPS counter.
		fpsToggle.isOn = (PlayerPrefs.GetInt("fpsCounter") == 0) ? false : true;
		sfxToggle.isOn = (PlayerPrefs.GetInt("sfx") == 0) ? false : true;
		musicVol.value = PlayerPrefs.GetFloat("musicVol");
		musicToggle.isOn = (PlayerPrefs.GetFloat("musicVol") == 0) ? false : true;
		
		gameObject.SetActive(false);
		settingsButton.onClick.AddListener(delegate { gameObject.SetActive(true);});

	}

	void SetFPSCounter(){
		int isFPS = 0;
		if(fpsToggle.isOn) isFPS=1;
		PlayerPrefs.SetInt("fpsCounter", isFPS);
		FPSCounter.SetActive(fpsToggle.isOn);
	}

	void SetSFX(){
		int isSfxOn = 0;
		if(sfxToggle.isOn) isSfxOn=1;
		PlayerPrefs.SetInt("sfx", isSfxOn);
	}

	void SetMusicVolume() {
		float value = musicVol.value;
		// Keeps the music toggle in step with the slider: dragging to 0 turns it off.
		musicToggle.isOn = (value == 0) ? false : true;
		PlayerPrefs.SetFloat("musicVol", value);
	}

	void SetQualityLevel(int level){
		QualitySettings.SetQualityLevel(level);
		PlayerPrefs.SetInt("quality", level);
	}
}
