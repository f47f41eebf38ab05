using UnityEngine;


public class AdComponent : MonoBehaviour {

	

	// Use this for initialization
	void Start () {

        if(VersionManager.disableAdComponentsSt)
        {
            if(name != "SpaceFiller")
            gameObject.SetActive(false); //If it's a paid version, turn off everything that shows an ad
        }
        else
        {
			//If not and it's the space filler, turn it off
			if (name == "SpaceFiller")
				gameObject.SetActive(false);
        }	
	}
}
