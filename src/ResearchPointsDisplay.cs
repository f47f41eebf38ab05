/*
 * Shows saved research points in this object's Text; a missing value is first seeded with 5000 for
 * the paid version, else 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchPointsDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateResearchPoints ();
	}

	public void UpdateResearchPoints() {
		if (!PlayerPrefs.HasKey ("researchPoints")) {
			if(VersionManager.isPaidVersionSt)
				PlayerPrefs.SetInt ("researchPoints", 5000);
			else
				PlayerPrefs.SetInt ("researchPoints", 0);
		}
		gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("researchPoints").ToString();
	}
}
