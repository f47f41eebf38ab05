/*
 * Handles powerup pickups by the player. OnTriggerEnter2D hides the Powerup-tagged object, reads
 * its type, applies the effect, and shows its icon with a countdown that Update ticks down.
 * Effects act on PlayerStats, PlayerController and the GameManager fetched in Start, and timed
 * effects are undone by Invoke after 30 seconds. The on-screen countdown is separate from those
 * timers and only hides the icon and text when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUps : MonoBehaviour
{

    public AudioClip sound;
    public GameObject particals;

    public Text timerText;
    public Image powerupImage;

  


    PlayerController con;
    PlayerStats stats;
    GameManager gm;

    /// <summary>
    /// Seconds left on the displayed timer; setPowerupActive sets it on each pickup, and it resets
    /// to 30 when it expires.
    /// </summary>
    float countDownTime = 30;

    bool bombIsActive;
    
    bool powerupActive;

    float originalArmor;
    float originalDamage;

    // Use this for initialization

    private void Awake()
    {
        con = GetComponent<PlayerController>();
    }
    void Start()
    {
        gm = con.GetGm();
        stats = con.GetStats();
        originalArmor = stats.armor;
        originalDamage = stats.damage;
    }

    // Update is called once per frame
    void Update()
    {

        if (powerupActive)
        {
            countDownTime -= Time.deltaTime;
            // Shows whole seconds: 29.4 left displays "29" and 5.2 displays "05".
            string seconds = Mathf.Floor(countDownTime % 60).ToString("00");
            timerText.text = string.Format("{0}", seconds);
            if (countDownTime <= 0)
            {
                powerupActive = false;
                countDownTime = 30;
                timerText.text = string.Empty;
                powerupImage.sprite = null;
                powerupImage.gameObject.SetActive(false);

            }

        }
    }

 


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Powerup")
        {
            countDownTime = 30;
            
            con.PlayAudio(sound, 0.7f, 1.2f);
            collision.gameObject.SetActive(false);
            Instantiate(particals, collision.transform.position, collision.transform.rotation);
            Powerup powerupdata = collision.gameObject.GetComponent<Powerup>();
            string type = powerupdata.type;
            switch (type)
            {
                case "Bomb":
                    Bomb();
                    
                    break;
                case "Doublexp":
                    DoubleXp();
                    break;
                case "HealthPlus":
                    HealthPlusOnce();
                    break;
                case "HealthPlusTimed":
                    HealthRegen();
                    break;
                case "BoostDamage":
                    BoostDamage();
                    break;
                case "BoostArmor":
                    BoostArmor();
                    break;

            }
            // A one-off health pickup shows its icon for 2.5 seconds without timer text; every
            // other type shows the 30-second timer.
            if(type != "HealthPlus")
            {
                setPowerupActive(powerupdata.assocUIImage);
                timerText.gameObject.SetActive(true);
            }
            else
            {
                setPowerupActive(powerupdata.assocUIImage, 2.5f);
                timerText.gameObject.SetActive(false);
            }

            // The object was deactivated above so it cannot be picked up again; it is destroyed
            // one second later.
            Destroy(collision.gameObject, 1);
        }
    }




    public void Bomb()
    {
        // A bomb picked up while one is active does nothing, so spawning stays off until the first
        // ResetBomb, 30 seconds later.
        if(bombIsActive)
        {
            return;
        }
        bombIsActive = true;
        gm.SetAllowSpawns(false);
        gm.DestroyAllEnemies();
        Invoke("ResetBomb", 30);
    }

    public void BoostDamage()
    {
        // Cancelling before rescheduling restarts the 30 seconds on a second pickup, but damage is
        // multiplied again, so two pickups give 6.25 times; ResetDamage restores the value read in
        // Start.
        stats.damage = stats.damage * 2.5f;
        CancelInvoke("ResetDamage");
        Invoke("ResetDamage", 30);
    }

    public void BoostArmor()
    {
        gm.SetPlayerArmor();
    }
    public void HealthRegen()
    {
        HealthPlus();
        // One grant now plus 30 scheduled at 0 to 29 seconds gives 31 grants of 2, up to 62
        // health, each capped by GrantHealth.
        for (var i = 0; i < 30; i++)
        {
            Invoke("HealthPlus", i);
        }
    }

    public void DoubleXp()
    {
        gm.SetPointsMultiplier(2);
        CancelInvoke("ResetDoublePoints");
        Invoke("ResetDoublePoints", 30);
    }
    public void HealthPlus()
    {
         con.GrantHealth(2);
    }
    public void HealthPlusOnce()
    {
        con.GrantHealth(50);
    }

    public void ResetDamage()
    {
        stats.damage = originalDamage;
    }
    void setPowerupActive(Sprite powerupSprite, float duration = 30)
    {
        countDownTime = duration;
        powerupActive = true;
        powerupImage.gameObject.SetActive(true);
        powerupImage.sprite = powerupSprite;
    }
   
    void ResetDoublePoints()
    {
        gm.SetPointsMultiplier(1);
    }

    void ResetBomb()
    {
        gm.SetAllowSpawns(true);
        bombIsActive = false;
    }
}
