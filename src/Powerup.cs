/*
 * Marks a pickup's type and icon for PowerUps, enlarges its trigger radius from the powerupRadius
 * upgrade, and after 5 seconds starts toggling its sprite every half second.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Powerup : MonoBehaviour {
    public string type;
    public Sprite assocUIImage;
   
    SpriteRenderer sr;
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }
    // Use this for initialization
    void Start ()

    {



        if(PlayerPrefs.HasKey("powerupRadius") && PlayerPrefs.GetInt("powerupRadius") > 0)
        {
            // Level 2 gives a radius of 0.58 + 0.6 = 1.18.
            GetComponent<CircleCollider2D>().radius = (0.58f) +  (PlayerPrefs.GetInt("powerupRadius") *  0.3f) ;
        }
        InvokeRepeating( "Flash" , 5.0f, 0.5f);

    }

    void Flash()
    {
        if (sr.enabled)
        {
            sr.enabled = false;
           
        }else
        {
            sr.enabled = true;
            
        }
    }
  

 

}
