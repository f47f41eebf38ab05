/*
 * Shows a debug panel at start when VersionManager.isDebugSt is set, and offers actions that
 * overwrite research points or erase all PlayerPrefs.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour {
    public GameObject debugPanel;

    void Start() {
        if (VersionManager.isDebugSt) {
            debugPanel.SetActive(true);
        }
    }

    // gives points
    public void GivePoints() {
        PlayerPrefs.SetInt("researchPoints", 500000000);
    }

    public void DeleteKeys() {
        PlayerPrefs.DeleteAll();
    }
}
