using UnityEngine;

/// <summary>
/// Start has an empty body, so attaching this script changes nothing.
/// </summary>
public class LoadingScreenTips : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
