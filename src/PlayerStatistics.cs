/*
 * Shows the integer stored in PlayerPrefs under statisticName in the third child's Text, once at
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatistics : MonoBehaviour {
    public string statisticName;
    public string statisticValue;

	// Use this for initialization
	void Start () {
        transform.GetChild(2).GetComponent<Text>().text = PlayerPrefs.GetInt(statisticName).ToString();
	}
	
}
