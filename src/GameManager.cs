/*
 * Runs one play session: it tracks time, distance, kills and score, and in Endless mode it grows
 * the enemy pool and the spawn count as the player moves away from the origin. Update calls Timing
 * every frame and calls EndlessUpdate only in Endless mode; both stop once gameOver is set, and
 * neither runs in Benchmark. Other scripts feed it through AddScore, EnemySpawner, DoDrop and the
 * powerup helpers. SetGameOver starts a timed Invoke chain: ShowGameOverScreen, AddKillsToScore,
 * AddTimeToScore, AddDistanceToScore (skipped in Areana), then HideTempScoreText, which awards
 * research points and saves records. Records and running stats are kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	// These values are programmatically set by other scripts 
	[HideInInspector]
	public int enemyCount = 0;
	[HideInInspector]
	public int enemiesKilled = 0;
	[HideInInspector]
	public int score = 0;
	[HideInInspector]
	public int bonusReseachPointsEarned = 0;
	[HideInInspector]
	public int finalScore = 0;
	[HideInInspector]
	public float countDownTimer = 0;
	[HideInInspector]
	public float gameTimer = 0;
	[HideInInspector]
	public float distanceTraveled = 0;
	[HideInInspector]
	public float travelDir = 0;
	[HideInInspector]
	public bool doublePointsDay = false;
	/// <summary>
	/// Static, so the value is shared by every GameManager and survives scene reloads; Start puts
	/// it back to 1 at the beginning of each game.
	/// </summary>
	private static int pointsMultiplier = 1;
	/// <summary>
	/// Static like pointsMultiplier; Start sets it back to true, and SetGameOver turns it off so
	/// EnemySpawner stops placing enemies.
	/// </summary>
	private static bool allowSpawns = true;
	[HideInInspector]
	public bool gameOver = false;
    [HideInInspector]
    public float enemyHealthBoost = 0;
    [HideInInspector]
    public float enemyAttackBoost = 0;
    [HideInInspector]
    public int tilesSpawned = 1;
    [HideInInspector]
    public string levelProgress = "office";
    // end

    public string gameMode = "Endless";

    public Transform[] enemies;
    public Transform[] hardEnemies;
    public Transform[] powerups;
    public Transform deathWall;

	public Transform player;
	public Text plusScore;
	public Text scoreText;
	public Text timerText;
	public Animator GameOverAnim;
	public Text gameOverScore;
	public Text gameOverTempScore;
	public GameObject researchPanel;
	public Text researchPointsEarnedText;
	public Text bonusResearchPoints;

    /// <summary>
    /// Pool that EnemySpawner draws from uniformly at random, so a prefab listed twice is picked
    /// twice as often.
    /// </summary>
    private List<Transform> enemiesInPlay;
    private bool hasSpawnedWall = false;
    private Transform dw;
    private ProgressNotification pn;

    /// <summary>
    /// Upper limit on enemies per spawn point; it rises as stages advance, and EnemySpawner lowers
    /// it further to the number of slots available.
    /// </summary>
    private int maxSpawns = 1;
    private float distanceToNextSwap = 2500f;
    private int gameOverCount = 0;

    private void Awake() {
        // Turns off 2D contacts between layers 8 and 11 for this scene. Time scale is reset
        // because SlowTime (0.6) or PauseGame (0) may have left it changed.
        Physics2D.IgnoreLayerCollision(8, 11, true);
        Time.timeScale = 1f;
    }

    void Start () {
        if (PlayerPrefs.HasKey("activePerk")) {
            // With this perk active, AddScore doubles every gain for the whole game.
            if(PlayerPrefs.GetString("activePerk") == "doublePointsDay") {
                doublePointsDay = true;
            }
        }

        // initial

        if (!PlayerPrefs.HasKey("gameDifficulty")) {
			// Defaults to 1, the normal case in the difficulty switches, when no difficulty was
			// ever chosen.
			PlayerPrefs.SetInt ("gameDifficulty", 1);
		}

		// highscore and stats zeroed
		if (!PlayerPrefs.HasKey ("highestGameDT")) {

			// All five record keys are created together, so checking one of them is enough to tell
			// whether any exist.
			PlayerPrefs.SetInt ("highestGameDT", 0);
			PlayerPrefs.SetInt ("highestGameKills", 0);
			PlayerPrefs.SetInt ("highestAreanaKills", 0);
			PlayerPrefs.SetInt ("highestGameTime", 0);
			PlayerPrefs.SetInt ("highestAreanaTime", 0);

		}
        enemiesInPlay = new List<Transform>();
        // The pool starts with a single copy of the first enemy prefab.
        enemiesInPlay.Add(enemies[0]);

        allowSpawns = true;
        pointsMultiplier = 1;

        if (gameMode == "Endless" || gameMode == "Areana")
        {
            // pn is looked up only for Endless and Areana; the record notes in Timing,
            // EndlessUpdate and AddScore use it.
            pn = GameObject.Find("Notification").GetComponent<ProgressNotification>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameOver && gameMode != "Benchmark")
        {
            Timing();
            if(gameMode == "Endless") {
                EndlessUpdate();
            }
        }
    }

    void EndlessUpdate() {
        // Straight-line distance from the world origin, not the length of the path, so moving back
        // toward the origin lowers it.
        distanceTraveled = Vector2.Distance(player.position.ToVector2(), Vector2.zero);
        
        int rounded = Mathf.RoundToInt(distanceTraveled);

        // A record note fires only on frames where the rounded distance is a multiple of 200 and
        // beats the stored best. Because the best is saved at once, the same value never notifies
        // twice.
        if(rounded % 200 == 0 && rounded > 1) {
            if(rounded > PlayerPrefs.GetInt("highestGameDT")) {
                pn.SetNote("Distance: " + rounded + "m");
                PlayerPrefs.SetInt("highestGameDT", rounded);
            }
        }
        

        // The stage checks run in order within one frame, so a large jump in distance can pass
        // several of them at once. Example on normal: at 600 m the pool holds 6 entries and
        // maxSpawns is 4 (1, then +1 at 100 m, +1 at 250 m, +1 at 500 m).
        if (enemiesInPlay.Count == 1 && distanceTraveled > 100f) {
            enemiesInPlay.Add(enemies[0]);
            maxSpawns++;
        }

        if (enemiesInPlay.Count == 2 && distanceTraveled > 150f) {
            enemiesInPlay.Add(enemies[1]);
        }


        if (levelProgress == "office" && enemiesInPlay.Count == 3 && distanceTraveled > 250f) {
            enemiesInPlay.Add(enemies[2]);
            levelProgress = "executive";
            maxSpawns++;
        }

        if (levelProgress == "executive" && enemiesInPlay.Count == 4 && distanceTraveled > 500f) {
            levelProgress = "warehouse";

            enemiesInPlay.Add(enemies[5]);
            // Easy gets no boost here; it gets its extra spawn slot in the next block instead,
            // which has the same 500 m threshold and so fires right after this one.
            switch (PlayerPrefs.GetInt("gameDifficulty")) {
                case 0://easy
                    break;
                case 1://normal
                    maxSpawns++;
                    enemyAttackBoost = 1.4f;
                    // + attack dmg
                    break;
                case 2://hard
                    maxSpawns++;
                    enemyAttackBoost = 1.45f;
                    break;
                case 3://nightmare
                    maxSpawns++;
                    enemyAttackBoost = 1.55f;
                    enemyHealthBoost = 50f;
                    break;
            }
        }

        if (levelProgress == "warehouse" && enemiesInPlay.Count == 5 && distanceTraveled > 500f) {
            enemiesInPlay.Add(enemies[2]);
            if (PlayerPrefs.GetInt("gameDifficulty") == 0) {
                maxSpawns++;
            }
        }

        if (levelProgress == "warehouse" && enemiesInPlay.Count == 6 && distanceTraveled > 750f) {
            enemiesInPlay.Add(enemies[3]);
            // + health
            enemyHealthBoost = 40f;
            levelProgress = "newOffice";
        }

        if (levelProgress == "newOffice" && enemiesInPlay.Count == 7 && distanceTraveled > 850f) {
            enemiesInPlay.Add(enemies[3]);
            levelProgress = "garbage";
            // + attack dmg
            enemyAttackBoost = 1.6f;
        }

        if (levelProgress == "garbage" && enemiesInPlay.Count == 8 && distanceTraveled > 1100f) {
            enemiesInPlay.Add(enemies[4]);
            levelProgress = "factory";
            // + health
            maxSpawns++;
            enemyHealthBoost = 80f;
            
        }

        if (levelProgress == "factory" && enemiesInPlay.Count == 9 && distanceTraveled > 1350f) {
            enemiesInPlay.Add(enemies[5]);
            levelProgress = "factoryOffice";
            maxSpawns++;
        }

        if (levelProgress == "factoryOffice" && enemiesInPlay.Count == 10 && distanceTraveled > 1550f) {
            enemiesInPlay.Add(enemies[6]);
            levelProgress = "lab";

            enemyAttackBoost = 1.7f;
            enemyHealthBoost = 100f;
            // + atk dmg
            // + health
            maxSpawns++;
        }

        if (levelProgress == "lab" && enemiesInPlay.Count == 11 && distanceTraveled > 1850f) {
            enemiesInPlay.Add(enemies[5]);
            levelProgress = "prehard";
        }

        if (levelProgress == "prehard" && enemiesInPlay.Count == 12 && distanceTraveled > 1950f) {
            // The staged pool is replaced entirely by hardEnemies. The toggles below require
            // exactly 4 entries, so they work only when hardEnemies holds four.
            enemiesInPlay.Clear();
            maxSpawns++;
            for(int i = 0; i < hardEnemies.Length; i++) {
                enemiesInPlay.Add(hardEnemies[i]);
            }
            levelProgress = "hard";
            enemyAttackBoost = 1.9f;
            enemyHealthBoost = 120f;
        }

        // Traced in order in one frame, these six checks leave the stage at controlRoom only while
        // distance is in (2500,2600], (3100,3200] or (3900,4000], and at hard otherwise. Example:
        // at 3150 it goes hard, controlRoom, hard, controlRoom, and stays controlRoom. Past 4000
        // it stays hard.
        if(levelProgress == "hard" && distanceTraveled > 2500f && enemiesInPlay.Count == 4)
        {
            levelProgress = "controlRoom";
        }
        if (levelProgress == "controlRoom" && distanceTraveled > 2600f && enemiesInPlay.Count == 4)
        {
            levelProgress = "hard";
        }
        if (levelProgress == "hard" && distanceTraveled > 3100f && enemiesInPlay.Count == 4)
        {
            levelProgress = "controlRoom";
        }
        if (levelProgress == "controlRoom" && distanceTraveled > 3200f && enemiesInPlay.Count == 4)
        {
            levelProgress = "hard";
        }
        if (levelProgress == "hard" && distanceTraveled > 3900f && enemiesInPlay.Count == 4)
        {
            levelProgress = "controlRoom";
        }
        if (levelProgress == "controlRoom" && distanceTraveled > 4000f && enemiesInPlay.Count == 4)
        {
            levelProgress = "hard";
        }

        // Runs once, during the second when the floored timer reads 30.
        if (Mathf.Floor(gameTimer) == 30 && !hasSpawnedWall) {
            if(player.position.x != 0) {
                Vector3 dir = Vector3.zero - player.position;
                // x part of the unit vector from the player toward the origin, so its sign is
                // opposite to the side the player is on. If x is exactly 0, travelDir keeps its
                // previous value.
                travelDir = (dir / dir.magnitude).x;
            }

            SpawnDeathWall();
            hasSpawnedWall = true;
        }
    }

    void Timing () {
        countDownTimer -= Time.deltaTime;
        gameTimer += Time.deltaTime;

        int rounded = Mathf.RoundToInt(gameTimer);

        // Record check only on frames where the rounded timer is a multiple of 60; every mode
        // other than Endless uses the Areana keys.
        if(rounded % 60 == 0 && rounded > 1) {
            if(gameMode == "Endless") {
                if(rounded > PlayerPrefs.GetInt("highestGameTime")) {
                    PlayerPrefs.SetInt("highestGameTime", rounded);
                    pn.SetNote("Time alive: " + rounded + "s");
                }
            } else {
                if(rounded > PlayerPrefs.GetInt("highestAreanaTime")) {
                    PlayerPrefs.SetInt("highestAreanaTime", rounded);
                    pn.SetNote("Time alive: " + rounded + "s");
                }
            }
        }
        
        // Example: gameTimer 125.4 shows as "02 : 05".
        string mins = Mathf.Floor(gameTimer / 60).ToString ("00");
		string seconds = Mathf.Floor(gameTimer % 60).ToString ("00");

		timerText.text = string.Format ("{0} : {1}", mins, seconds);
	}

    public void AddScore(int value)
    {
        if (gameMode != "Benchmark")
        {
            // The kill-record check runs when enemiesKilled is a multiple of 20, including 0, and
            // it saves only when the stored best is beaten.
            if (enemiesKilled % 20 == 0)
            {
                if (gameMode == "Endless")
                {
                    if (enemiesKilled > PlayerPrefs.GetInt("highestGameKills"))
                    {
                        PlayerPrefs.SetInt("highestGameKills", enemiesKilled);
                        pn.SetNote("Kills: " + enemiesKilled);
                    }
                }
                else
                {
                    if (enemiesKilled > PlayerPrefs.GetInt("highestAreanaKills"))
                    {
                        PlayerPrefs.SetInt("highestAreanaKills", enemiesKilled);
                        pn.SetNote("Kills: " + enemiesKilled);
                    }
                }
            }

            // difficultyMultiplier
            switch (PlayerPrefs.GetInt("gameDifficulty"))
            {
                case 0://easy
                    // Example with value 40: easy gives 40 - 30 = 10, hard gives 50, nightmare
                    // gives 60. On easy, 12 becomes 12 - 9 = 3, which is raised to the floor of 5.
                    value -= (int)(value * 0.75f);
                    if (value < 5)
                    {
                        value = 5;
                    }
                    break;
                case 1://normal

                    break;
                case 2://hard
                    value += (int)(value * 0.25f);

                    break;
                case 3://nightmare
                    value += (int)(value * 0.5f);

                    break;
            }

            // Scaling order is difficulty, then multiplier, then perk. Example: nightmare 40 with
            // multiplier 2 and the perk gives 60 × 2 × 2 = 240.
            value *= pointsMultiplier;

            if (doublePointsDay)
            {
                value *= 2;
            }

            score += value;
            // A floating "+value" text is created as a sibling of the score text.
            Text plus = Instantiate(plusScore, scoreText.transform.parent);
            plus.text = "+" + value;

            scoreText.text = string.Format("{0}", score);
        }
        else
        {
            return;
        }
    }

    public void SpawnDeathWall()
    {
        dw = Instantiate(deathWall, Vector2.zero, Quaternion.identity);
        // The sign of travelDir mirrors the wall on x; its size comes from this object's own
        // scale, and its first child is placed 1.4 units along the same direction.
        dw.localScale = new Vector2(transform.localScale.x * travelDir, transform.localScale.y);
        dw.GetChild(0).position = new Vector2(1.40f * travelDir, 0);
    }

    public void SetAllowSpawns(bool value)
    {
        allowSpawns = value;
    }

    public bool SpawnsAllowed()
    {
        return allowSpawns;
    }

    public void SetPlayerArmor()
    {
        player.GetComponent<PlayerStats>().canTakeDamage = false;
        player.GetChild(2).gameObject.SetActive(true);
        player.GetComponent<PlayerController>().shieldActive = true;

        // Cancelling first means a second pickup restarts the 30-second timer, so an earlier
        // pending removal cannot end the new shield early.
        CancelInvoke("RemovePlayerArmor");
        Invoke("RemovePlayerArmor", 30f);
    }

    public void DestroyAllEnemies()
    {
        GameObject[] all = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < all.Length; i++)
        {
            // Each object tagged Enemy is sent 20000 damage through its own TakeDamage.
            all[i].GetComponent<EnemyController>().TakeDamage(20000f);
        }
    }

    public void SlowTime()
    {
        // Time.deltaTime shrinks too, so gameTimer and countDownTimer also run slower until
        // ResetTime.
        Time.timeScale = 0.6f;
    }

    public void ResetTime()
    {
        Time.timeScale = 1f;
    }

    public void RemovePlayerArmor()
    {
        player.GetComponent<PlayerStats>().canTakeDamage = true;
        player.GetChild(2).gameObject.SetActive(false);
        player.GetComponent<PlayerController>().shieldActive = false;
    }

    public void SetPointsMultiplier(int value)
    {
        pointsMultiplier = value;
    }

    void AddKillsToScore() {
        gameOverTempScore.text = "Kills +" + score.ToString();
        // The kill portion is the in-game score; once the count-up ends, AddTimeToScore runs by
        // name.
        StartCoroutine(AddPointsToScore(score, "AddTimeToScore"));
    }

    void AddTimeToScore() {
        // Example: 120 s alive gives 100 points.
        int timeAdd = Mathf.RoundToInt( gameTimer / 1.2f);
        gameOverTempScore.text = "Time +" + timeAdd.ToString();

        if(gameMode == "Areana") {
            StartCoroutine(AddPointsToScore(timeAdd, "HideTempScoreText"));
        } else {
            StartCoroutine(AddPointsToScore(timeAdd, "AddDistanceToScore"));
        }
    }

    void AddDistanceToScore() {
        // Rounding happens before the integer division, so 1001 m gives 500.
        int distanceAdd = Mathf.RoundToInt(distanceTraveled) / 2;
        gameOverTempScore.text = "Distance +" + distanceAdd;
        StartCoroutine(AddPointsToScore(distanceAdd, "HideTempScoreText"));
    }

    void ShowResearchPoints() {
        // activate research panel
        researchPanel.SetActive(true);
        // Example: finalScore 1040 gives 200 research points and a bonus of 100; researchTemp / 2
        // is already integer division, so 201 also gives 100.
        int researchTemp = Mathf.RoundToInt(finalScore / 5.2f);
        bonusReseachPointsEarned = Mathf.RoundToInt(researchTemp / 2);
        researchPointsEarnedText.text = researchTemp.ToString();
        bonusResearchPoints.text = "Bonus " + bonusReseachPointsEarned.ToString();

        // add research points
        int researchPoints = PlayerPrefs.GetInt("researchPoints");
        PlayerPrefs.SetInt("researchPoints", researchPoints + researchTemp);

		// if paid version, add the bonus points
		if (VersionManager.isPaidVersionSt) {
			RewaredBonusPoints ();
		}
    }

    void HideTempScoreText() {
        gameOverTempScore.text = string.Empty;

        // show the research modifier
        ShowResearchPoints();
        // save highscore

        if (gameMode == "Areana")
        {
            // Areana records are kept per scene by appending the scene name. scoreComp holds the
            // best rounded time, not a score.
            string currentLvl = SceneManager.GetActiveScene().name;
            string killsComp = "highKills" + currentLvl;
            string scoreComp = "highTime" + currentLvl;
            string hiScoreComp = "hiScore" + currentLvl;

            // The first run in a scene writes all three values; later runs update each one only
            // when it improves.
            if (PlayerPrefs.HasKey(hiScoreComp))
            {
                if (finalScore > PlayerPrefs.GetInt(hiScoreComp))
                {
                    PlayerPrefs.SetInt(hiScoreComp, finalScore);
                }

                if (enemiesKilled > PlayerPrefs.GetInt(killsComp))
                {
                    PlayerPrefs.SetInt(killsComp, enemiesKilled);
                }

                if (Mathf.RoundToInt(gameTimer) > PlayerPrefs.GetInt(scoreComp))
                {
                    PlayerPrefs.SetInt(scoreComp, Mathf.RoundToInt(gameTimer));
                }
            }
            else
            {
                PlayerPrefs.SetInt(hiScoreComp, finalScore);
                PlayerPrefs.SetInt(killsComp, enemiesKilled);
                PlayerPrefs.SetInt(scoreComp, Mathf.RoundToInt(gameTimer));
            }
        }
        else
        {
            // Every mode other than Areana saves to the Endless high score.
            if (finalScore > PlayerPrefs.GetInt("hiScoreEndless"))
            {
                PlayerPrefs.SetInt("hiScoreEndless", finalScore);
            }
        }
    }

    /// <summary>
    /// finalScore is set to the new total at once, so the next stage reads the right value; only
    /// the display counts up, one step per frame. Steps are 1000 while the gap is over 4000, then
    /// 100 above 400, 10 above 40, and 1 after that. Example: a gap of 4500 takes one 1000 step and
    /// then 31 steps of 100. The next stage runs 2 s later.
    /// </summary>
    IEnumerator AddPointsToScore(int pointsToAdd, string nextFuction = null) {
        yield return null;
        int baseScore = finalScore;
        finalScore = baseScore + pointsToAdd;

        while(baseScore < finalScore) {
            if(Mathf.Abs(baseScore - finalScore) > 4000) {
                baseScore += 1000;
            } else if(Mathf.Abs(baseScore - finalScore) > 400) {
                baseScore += 100;
            } else if(Mathf.Abs(baseScore - finalScore) > 40) {
                baseScore += 10;
            } else {
                baseScore += 1;
            }
            gameOverScore.text = baseScore.ToString();
            yield return null;
        }

        if(nextFuction != null) {
            Invoke(nextFuction, 2f);
        }
    }
    
    void RewaredBonusPoints() {
        // ShowResearchPoints writes this key just before calling here, so on that path the bonus
        // is always added.
        if(PlayerPrefs.HasKey("researchPoints")) {
            int researchTemp = PlayerPrefs.GetInt("researchPoints");
            PlayerPrefs.SetInt("researchPoints", researchTemp + bonusReseachPointsEarned);
        }
    }

    public void SetGameOver(bool val) {
        // Lifetime totals are added each time this is called. Best time and most kills are kept
        // per mode by appending gameMode to the key.
        gameOverCount++;
        PlayerPrefs.SetInt("statsTotalKills", PlayerPrefs.GetInt("statsTotalKills") + enemiesKilled); // total enemies
        PlayerPrefs.SetInt("statsTotalTimeAlive", PlayerPrefs.GetInt("statsTotalTimeAlive") + Mathf.RoundToInt(gameTimer)); // total time alive
        PlayerPrefs.SetInt("statsTotalDistance", PlayerPrefs.GetInt("statsTotalDistance") + Mathf.RoundToInt(distanceTraveled));
        if(Mathf.RoundToInt(distanceTraveled) > PlayerPrefs.GetInt("statsHighestDistance")) {
            PlayerPrefs.SetInt("statsHighestDistance", Mathf.RoundToInt(distanceTraveled));
        }

        if (Mathf.RoundToInt(gameTimer) > PlayerPrefs.GetInt("statsHighestTimeAlive" + gameMode))
        {
            PlayerPrefs.SetInt("statsHighestTimeAlive" + gameMode, Mathf.RoundToInt(gameTimer)); // most time alive
        }

        if (enemiesKilled > PlayerPrefs.GetInt("mostEnemiesKilled" + gameMode)) {
            PlayerPrefs.SetInt("mostEnemiesKilled" + gameMode, enemiesKilled);
        }

        gameOver = val;
        SetAllowSpawns(!val);
        GameObject[] all = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in all)
        {
            // EnemyAttack is optional on an enemy; EnemyMovement is expected on every object
            // tagged Enemy.
            if (go.GetComponent<EnemyAttack>() != null)
            {
                go.GetComponent<EnemyAttack>().enabled = false;
            }

            go.GetComponent<EnemyMovement>().enabled = false;
        }


        Invoke("ShowGameOverScreen", 2f);
    }

    void ShowGameOverScreen() {
        // The score display is cleared to 0 before the tally begins one second later.
        gameOverScore.text = "0";
        Invoke("AddKillsToScore", 1f);
        GameOverAnim.SetTrigger("GameOver");
    }

    public bool IsGameOver()
    {
        return gameOver;
    }

    public void EnemySpawner(Transform spawnPoint, Quaternion rotation)
    {
        if (!allowSpawns)
        {
            return;
        }

        // count = min(maxSpawns, normal slots under child 0), then also capped by the stealth
        // slots under child 1. Example: maxSpawns 5, 3 normal slots and 2 stealth slots spawn 2
        // enemies.
        int count = maxSpawns;


        if(maxSpawns > spawnPoint.GetChild(0).childCount)
        {
            count = spawnPoint.GetChild(0).childCount;
        }

        int stealthCount = count;

        if (stealthCount > spawnPoint.GetChild(1).childCount)
        {
            stealthCount = spawnPoint.GetChild(1).childCount;
        }

        for (int i = 0; i < stealthCount; i++)
        {
            Transform spawn = enemiesInPlay[Random.Range(0, enemiesInPlay.Count)];
            Transform enemySpawn;

            int selector = 0;
            
            
            // Stealth enemies go into stealth slot i and all others into normal slot i; each enemy
            // is parented to its slot.
            if(spawn.GetComponent<EnemyStats>().type == "Stealth") {
                selector = 1;
            }

            enemySpawn = spawnPoint.GetChild(selector).GetChild(i);
            Instantiate(spawn, enemySpawn.position, rotation, enemySpawn);
        }
    }

    // this will spawn a powerup above a dead enemy
    public void DoDrop(Transform pos) {
        if(gameMode == "Benchmark") {
            return;
        }
        // The powerup prefab is chosen uniformly from powerups.
        Instantiate(powerups[Random.Range(0, powerups.Length)], pos.position, Quaternion.identity);
    }
}
