/*
 * Holds the player's health and ability state during a match and ends the match on death. Awake
 * caches the GameManager tagged "GameController", the AudioSource and PlayerStats. Start builds
 * health from PlayerStats plus upgrade and perk keys in PlayerPrefs, sets up the perk button for
 * the selected ability, and wires its click to DeployDeployable. Each deployed ability is undone
 * by a timed Invoke, and the button stays locked until ResetDeployable runs. TakeDamage and
 * GrantHealth change health and update the slider as a fraction of startHealth.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// PlayerMovment writes this every physics step: true while the player moves faster than 1.2
    /// units per second.
    /// </summary>
    [HideInInspector]
    public bool canChase;
    [HideInInspector]
    public float health;

    [HideInInspector]
    public bool hasDecoy;

    [HideInInspector]
    public bool jammerActive;

    [HideInInspector]
    public bool shieldActive;
    [HideInInspector]
    public Transform decoy;
    public Transform decoyPrefab;
    public Button perkButton;
    public Slider healthSlider;
    public AudioClip[] sounds;
    public GameObject deathParticles;
    GameObject damageImage;
    GameManager gm;
    PlayerStats stats;
    float startHealth;
    bool deployableActive;


    AudioSource aud;
    bool isZombie;
    float startDamage;
    /// <summary>
    /// Seconds between ability uses; Start lowers it by 8 per deployTime level, so level 5 gives
    /// 120 - 40 = 80.
    /// </summary>
    int deployableDelay = 120;



    void Awake()
    {
        gm = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<GameManager>();
        aud = GetComponent<AudioSource>();
        stats = GetComponent<PlayerStats>();

    }

    // Use this for initialization
    void Start()
    {
        damageImage = GameObject.Find("DamageImage");
        HideDamageImage();
        float addHealth = 0;
       
        // Upgrade levels count only above 1: a stored startingHealth of 3 adds 30, while level 1
        // adds nothing.
        if (PlayerPrefs.HasKey("startingHealth") && PlayerPrefs.GetInt("startingHealth") > 1)
        {
            addHealth = PlayerPrefs.GetInt("startingHealth") * 10;
        }
        if (PlayerPrefs.HasKey("deployTime") && PlayerPrefs.GetInt("deployTime") > 1)
        {
            deployableDelay -= PlayerPrefs.GetInt("deployTime") * 8;
        }
        // The button starts grey and locked and unlocks after one full delay, so no ability can be
        // used right at the start of a match. An unmatched ability name leaves the sprite null.
        if (PlayerPrefs.HasKey("activeAbility"))
        {
            perkButton.gameObject.SetActive(true);
            perkButton.interactable = false;
            perkButton.image.color = Color.gray;
            Invoke("ResetDeployable", deployableDelay);

         
            PerkInfo pdata = perkButton.GetComponent<PerkInfo>();
            Sprite activeSprite = null;
            switch(PlayerPrefs.GetString("activeAbility"))
            {
                case "decoy":
                    activeSprite = pdata.decoySprite;
                    break;
                case "shield":
                    activeSprite = pdata.shieldSprite;
                    break;
                case "slowMotion":
                    activeSprite = pdata.slowMotionSprite;
                    break;
                case "instaKill":
                    activeSprite = pdata.upgradedLaserSprite;
                    break;
                case "refilHealth":
                    activeSprite = pdata.refilHealthSprite;
                    break;
                case "jammer":
                    activeSprite = pdata.jammerSprite;
                    break;
            }
            perkButton.image.sprite = activeSprite;

        }

        startDamage = stats.damage;
        health = stats.health;
        // The doubleHealth perk is used up here, with both its keys deleted. The doubling comes
        // before the upgrade bonus, so 100 base health at level 3 gives 230.
        if (PlayerPrefs.HasKey("activePerk") && PlayerPrefs.GetString("activePerk") == "doubleHealth")
        {
            PlayerPrefs.DeleteKey("activePerk");
            PlayerPrefs.DeleteKey("doubleHealth");
            health = health * 2;

        }
        health += addHealth;
        startHealth = health;




        setHealthSlider();

        perkButton.onClick.AddListener(DeployDeployable);
        
    }
    void setHealthSlider()
    {
        healthSlider.value = health / startHealth;
    }
    void DeployDeployable()
    {
        if(deployableActive)
        {
            return;
        }
        
            // A shield that is already active returns before the cooldown starts, so the button
            // stays usable.
            switch (PlayerPrefs.GetString("activeAbility"))
            {
                case ("decoy"):
                    DeployDecoy();
                        break;
                case ("shield"):
                if (shieldActive)
                {
                    return;
                }
                gm.SetPlayerArmor();
                    break;
                case ("slowMotion"):
                    StartSlowMotion();
                    break;
                case ("instaKill"):
                    StartUpgradedLaser();
                    break;
                case ("refilHealth"):
                    RefilHealth();
                    break;
                case ("jammer"):
                    Startjammer();
                    break;
            }

            perkButton.interactable = false;
            deployableActive = true;
            perkButton.image.color = Color.gray;
            Invoke("ResetDeployable", deployableDelay);

        
    }
    void ResetDeployable()
    {
        Debug.Log("reset deployable");
        deployableActive = false;
        perkButton.interactable = true;
        perkButton.image.color = Color.white;
    }
    void Startjammer()
    {
        jammerActive = true;
        gameObject.name = "Player(jammer)";
        Invoke("EndJammer", 30f);
    }
    void EndJammer()
    {
        jammerActive = false;
        gameObject.name = "Player";
    }
    /// <summary>
    /// Invoke runs on scaled time, so at 0.3 the 2.5 seconds last about 8.3 real seconds.
    /// </summary>
    void StartSlowMotion()
    {
        Time.timeScale = 0.3f;
        Invoke("EndSlowMotion", 2.5f);
    }
    void EndSlowMotion()
    {
        Time.timeScale = 1;
    }
    /// <summary>
    /// Reverting restores the damage read in Start rather than halving, so stats.damage ends at
    /// that value whatever else changed it meanwhile.
    /// </summary>
    void StartUpgradedLaser()
    {
        stats.damage = stats.damage * 2;
        Invoke("EndUpgradedLaser", 10);
    }
    void EndUpgradedLaser()
    {
        stats.damage = startDamage;
    }
    /// <summary>
    /// GrantHealth clamps the large amount, so this fills health to startHealth.
    /// </summary>
    void RefilHealth()
    {
        GrantHealth(100000);
    }
    void DeployDecoy()
    {
         decoy = Instantiate(decoyPrefab, transform.position, transform.rotation);
        hasDecoy = true;
        Invoke("DestoryDecoy", 10);
    }
    void DestoryDecoy()
    {
        Destroy(decoy.gameObject);
        hasDecoy = false;
    }

    void HideDamageImage()
    {
        damageImage.SetActive(false);
    }

    /// <summary>
    /// Nothing happens in Benchmark mode, when PlayerStats.canTakeDamage is false, in zombie mode,
    /// or after game over. Otherwise the damage overlay is tinted for acid or normal damage and
    /// shown for 0.1 seconds before health drops.
    /// </summary>
    public void TakeDamage(float damage, bool isAcid = false)
    {

        if (gm.gameMode == "Benchmark")
        {
            return;
        }
        if ((!stats.canTakeDamage || isZombie || gm.IsGameOver()))
        {
            return;
        }
        if (isAcid)
        {
            damageImage.GetComponent<Image>().color = ExtensionMethods.hexToColor("5AFF9957");
        }
        else
        {
            damageImage.GetComponent<Image>().color = ExtensionMethods.hexToColor("FF5A5A57" );
        }
            damageImage.SetActive(true);
        Invoke("HideDamageImage", 0.1f);


        health -= damage;
        setHealthSlider();


        // The slider fill is hidden at zero health or below; Die re-enables it only for the
        // secondWind perk.
        if (health <= 0)
        {
            healthSlider.fillRect.gameObject.SetActive(false);
            Die();
        }



    }

    /// <summary>
    /// Health is clamped at startHealth: with 80 of 100, a grant of 50 gives 100, not 130.
    /// </summary>
    public void GrantHealth(float amount)
    {
        if (health + amount > startHealth)
        {
            health = startHealth;
            setHealthSlider();
        }
        else
        {
            health += amount;
            setHealthSlider();
        }



    }

    public void PlayAudio(AudioClip clip ,float volume = 0.7f, float pitch = 1.0f)
    {
        aud.clip = clip;
        aud.volume = volume;
        aud.pitch = pitch;
        // A stored sfx of 0 mutes the clip while still playing it; a missing key also reads as 0.
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            aud.volume = 0;
        }
        aud.Play();
    }


    public GameManager GetGm()
    {
        return gm;
    }

    public PlayerStats GetStats()
    {
        return stats;
    }


    /// <summary>
    /// A stored perk is used once, and its keys are deleted before it acts. selfDestruct clears the
    /// enemies and still ends the game. secondWind refills health and returns. zombieMode turns the
    /// player green, blocks damage through isZombie and calls Die again after 15 seconds, when the
    /// perk key is gone and the game ends.
    /// </summary>
    void Die()
    {
        if (PlayerPrefs.HasKey("activePerk"))
        {
            string actPerk = PlayerPrefs.GetString("activePerk");
            PlayerPrefs.DeleteKey("activePerk");
            PlayerPrefs.DeleteKey(actPerk);


            switch (actPerk)
            {
                case "selfDestruct":
                    gm.DestroyAllEnemies();
                    break;
                case "secondWind":
                    healthSlider.fillRect.gameObject.SetActive(true);
                    RefilHealth();
                    return;
                case "zombieMode":
                    isZombie = true;
                    GetComponent<SpriteRenderer>().color = Color.green;
                    transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.green;
                    Invoke("Die", 15);
                    return;
            }
            if (PlayerPrefs.GetString("activePerk") == "doubleDamage")
            {
                PlayerPrefs.DeleteKey("activePerk");
                PlayerPrefs.DeleteKey("doubleDamage");
            }

        }
        // Time scale is reset so a death during slow motion does not leave the game slowed.
        // Movement, attack, aiming and the collider are then disabled, and the sprite becomes the
        // dead skin at the same index as the live one.
        Time.timeScale = 1;
        gm.SetGameOver(true);
        PlayAudio(sounds[1], 0.7f, 2.5f);
        Instantiate(deathParticles, this.transform.position, transform.rotation);
        GetComponent<PlayerMovment>().enabled = false;
        GetComponent<PlayerAttack>().enabled = false;
        GetComponent<LookAtCursor>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        GetComponent<SpriteRenderer>().sprite = GetComponent<SkinManager>().deadSkins[PlayerPrefs.GetInt("playerSkin")];
        transform.FindChild("Decor").GetComponent<DecorManager>().IsDead(true);
        Camera.main.GetComponent<Animator>().SetTrigger("isDead");
    }

    /// <summary>
    /// Does nothing while shieldActive. Otherwise, if firing is allowed, it spawns the effect as a
    /// child, stops firing and restores it after 5 seconds; calls during those seconds do nothing.
    /// </summary>
    public void DisableWeapon(GameObject cantFireParts)
    {
        if (shieldActive)
        {
            return;
        }
        if (GetComponent<PlayerAttack>().canFire)
        {
            Instantiate(cantFireParts, transform.position, Quaternion.identity, transform);
            GetComponent<PlayerAttack>().canFire = false;
            Invoke("EnableWeapon", 5);
        }
        
        
    }
    public void EnableWeapon()
    {
        GetComponent<PlayerAttack>().canFire = true;
    }

}
