/*
 * Reaches Facebook through its SDK: starts the SDK if it has not started yet and reports an app
 * activation, then offers two link shares. One share is a fixed promo; the other builds a message
 * from GameManager's final score, kill count and survival time in whole seconds.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public class SocialShare : MonoBehaviour {

	// Awake function from Unity's MonoBehavior
	void Awake() {
		if (FB.IsInitialized) {
			FB.ActivateApp();
		} else {
			//Handle FB.Init
			FB.Init(() => {
				FB.ActivateApp();
			});
		}
	}

	public void ShareToFacebook(){
		FB.ShareLink(
			new Uri("http://www.studio.example/roguedrone/"),
			"Rogue Drone",
			"Play Rogue Drone, the action packed drone shooter.",
			null,
			null
		);
	}

	public void ShareScoreToFacebook(){
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		int finalScore = gm.finalScore;
		int killed = gm.enemiesKilled;
		int survived = Mathf.RoundToInt(gm.gameTimer);
		string scoreStr = "I just killed "+ killed +" drones, survived "+ survived.ToString() +" seconds and got a score of "+ finalScore +" on Rogue Drone.";
		FB.ShareLink(
			new Uri("http://www.studio.example/roguedrone/"),
			"Can you beat my score?",
			scoreStr,
			null,
			null
		);
	}

}
