using UnityEngine;

public class PaidOnly : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Depends on VersionManager.Awake having set the static before this Start runs.
		if (!VersionManager.isPaidVersionSt) {
			gameObject.SetActive (false);
		}
	}
}
