/*
 * Drives whole scenes through the Play helpers: each test loads a scene, advances game time in
 * frames, and clicks or sets widgets by their path. It then checks the texts shown and the values
 * saved in PlayerPrefs. The Start helper marks the tutorial as done and turns enemy spawning off,
 * so a run begins unpaused and without new enemies. The tests cover the game-over tally and
 * records, the pause menu and restarts with their ad counter, the arena waves and the benchmark's
 * end report.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Score, game over, pause, restart, the arenas and the benchmark.</summary>
public class EndJobs : Play
{
	/// <summary>
	/// Looked up again on every use, so after a restart they refer to the objects of the reloaded
	/// scene.
	/// </summary>
	static GameManager Gm { get { return Find<GameManager>("GameManager"); } }
	static PlayerController Pc { get { return Find<PlayerController>("Player"); } }

	static void Start(string scene)
	{
		// Without this flag the Game scene opens its tutorial with time frozen, as the tutorial
		// test in GameJobs shows.
		PlayerPrefs.SetInt("completedTut", 1);
		Load(scene);
		// Keeps new enemies from appearing, so they cannot disturb the numbers the tests check.
		Gm.SetAllowSpawns(false);
		Frames(0.1f);
	}

	[Fact]
	public void GameOverTalliesTheScoreAndSavesRecords()
	{
		Start("Game");
		Obj("Player").transform.position = new Vector3(-1f, 0, 0);
		// Runs 61 seconds in quarter-second frames: the timer shows minutes : seconds, and the
		// note asserted next is the one for 60 seconds alive.
		Frames(61f, 0.25f);
		Assert.Equal("01 : 01", Text("Canvas/MenuCanvas/TimerText"));
		Assert.Equal("Time alive: 60s", Text("Canvas/Notification/Note"));
		Gm.AddScore(100);
		Gm.enemiesKilled = 3;
		// At x = -40 the saved highest distance becomes 40, and the final score gains 40 / 2 = 20.
		Obj("Player").transform.position = new Vector3(-40f, 0, 0);
		Frames(0.05f);
		// Records are already saved when the lethal hit lands, before any further frame runs.
		Pc.TakeDamage(500f);
		Assert.Equal(3, PlayerPrefs.GetInt("statsTotalKills"));
		Assert.Equal(40, PlayerPrefs.GetInt("statsHighestDistance"));
		Assert.Equal(61, PlayerPrefs.GetInt("statsHighestTimeAliveEndless"));
		Frames(20f, 0.1f);
		// The final score is the score plus the timer / 1.2 rounded plus half the distance. With a
		// timer of 61, 61 / 1.2 = 50.83 rounds to 51, so the total is 100 + 51 + 20 = 171.
		int final = 100 + Mathf.RoundToInt(Gm.gameTimer / 1.2f) + 40 / 2;
		Assert.Equal(final, Gm.finalScore);
		Assert.Equal(final.ToString(), Text("Canvas/GameOverScreen/Score"));
		// Research points are the final score / 5.2 rounded: 171 / 5.2 = 32.9 gives 33, and the
		// bonus line shows 33 / 2 = 16 by integer division.
		int research = Mathf.RoundToInt(final / 5.2f);
		Assert.Equal(research.ToString(), Text("Canvas/GameOverScreen/ResearchPanel/ResearchPoints"));
		Assert.Equal("Bonus " + research / 2, Text("Canvas/GameOverScreen/ResearchPanel/Bonus"));
		Assert.Equal(research, PlayerPrefs.GetInt("researchPoints"));
		Assert.Equal(final, PlayerPrefs.GetInt("hiScoreEndless"));
		// The share button's text is checked through what was printed.
		Do("click Canvas/GameOverScreen/ShareScore");
		Assert.Contains("I just killed 3 drones, survived 61 seconds and got a score of " + final, Printed);
	}

	[Fact]
	public void PauseMenuChangesDifficultyOnceAndRestartsShowAnAdEveryThirdTime()
	{
		Start("Game");
		// Opening the pause menu stops time entirely.
		Do("click Canvas/MenuCanvas/MenuToggle");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("0", Text("Canvas/MenuCanvas/PauseMenu/Score/Value"));
		Do("set Canvas/MenuCanvas/PauseMenu/Difficulty 2");
		Assert.Equal(2, PlayerPrefs.GetInt("gameDifficulty"));
		Assert.NotNull(Obj("Canvas/MenuCanvas/PauseMenu/Warning"));
		// A second change in the same pause is not saved, so the first value, 2, stays.
		Do("set Canvas/MenuCanvas/PauseMenu/Difficulty 3");
		Assert.Equal(2, PlayerPrefs.GetInt("gameDifficulty"));
		Do("click Canvas/MenuCanvas/PauseMenu/Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Obj("Canvas/MenuCanvas/PauseMenu"));

		// lastAd counts restarts 1, 2 and 3; the fourth restart prints the video ad and sets the
		// counter back to 0.
		for (int restart = 1; restart <= 4; restart++)
		{
			Pc.TakeDamage(500f);
			Frames(3f);
			Do("click Canvas/GameOverScreen/Restart");
			Assert.Null(Obj("Canvas/GameOverScreen"));
			Frames(0.5f);
			Assert.Equal(restart == 4, Printed.Contains("Ad shown: video"));
			Assert.Equal(restart == 4 ? 0 : restart, PlayerPrefs.GetInt("lastAd"));
			Assert.True(Gm.gameTimer < 1f);
			// Each restart brings a new GameManager, so spawning has to be switched off again.
			Gm.SetAllowSpawns(false);
		}
		Pc.TakeDamage(500f);
		Frames(3f);
		Do("click Canvas/GameOverScreen/MainMenu");
		Frames(0.2f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ArenaWavesRefillToARisingCapWithStrikesAndSideSpawners()
	{
		// A fixed seed keeps the arena's random spawns the same on every run.
		Random.InitState(3);
		PlayerPrefs.SetInt("completedTut", 1);
		PlayerPrefs.SetInt("hiScoreAreanaTwo", 5);
		PlayerPrefs.SetInt("luck", 0);
		Load("AreanaPicker");
		Assert.Equal("5", Text("Canvas/AreanaTwo/hiScoreAreanaTwo/Value"));
		Do("click Canvas/AreanaTwo");
		Frames(0.5f);
		Assert.Equal("AreanaTwo", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Gm.enemyCount);
		// Killing both opening enemies takes the count to 0 at once.
		foreach (EnemyController e in Object.FindObjectsOfType(typeof(EnemyController))) e.TakeDamage(1000f);
		Assert.Equal(0, Gm.enemyCount);
		Transform player = Obj("Player").transform;
		player.GetComponent<PlayerStats>().canTakeDamage = false;
		// Puts the player three units above the first spawn point with damage off, so the refill
		// cannot end the run.
		player.position = Obj("SpawnPoints").transform.GetChild(0).position + new Vector3(0, 3f, 0);
		Frames(10f);
		Assert.Equal(2, Gm.enemyCount);
		EnemyController near = Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>().First(e => !e.isDead && e.transform.parent == Obj("SpawnPoints").transform.GetChild(0));
		near.TakeDamage(50f);
		// The assert expects this enemy's health to be unchanged by the 50 damage.
		Assert.Equal(near.GetStats().health, near.health);
		Frames(36f);
		// By 46 seconds in, enemies carry a health boost of 60 and the wave cap allows 3 or 4 of
		// them.
		Assert.Equal(60f, Gm.enemyHealthBoost);
		Assert.InRange(Gm.enemyCount, 3, 4);
		Assert.NotNull(Obj("DeathStrike(Clone)"));
		player.position = Obj("SideSpawner").transform.position + new Vector3(4f, 0, 0);
		Frames(60f, 0.1f);
		// After another minute beside the side spawner, the boost is 200 and ten enemies are in
		// play.
		Assert.Equal(200f, Gm.enemyHealthBoost);
		Assert.Equal(10, Find<AreanaSpawner>("AreanaSpawner").enemiesInPlay.Count);
		Assert.NotNull(Obj("SideSpawner").transform.GetComponentInChildren<EnemyController>());
		// With damage back on, the game is over within 20 seconds; the arena's high score and time
		// are checked after a further 30 seconds.
		player.GetComponent<PlayerStats>().canTakeDamage = true;
		Frames(20f);
		Assert.True(Gm.IsGameOver());
		Frames(30f, 0.1f);
		Assert.Equal(Gm.finalScore, PlayerPrefs.GetInt("hiScoreAreanaTwo"));
		Assert.Equal(Mathf.RoundToInt(Gm.gameTimer), PlayerPrefs.GetInt("highTimeAreanaTwo"));
	}

	[Fact]
	public void BenchmarkReportsFramesPerSecondAfterThreeMinutes()
	{
		PlayerPrefs.SetInt("fpsCounter", 1);
		// Quality level 4 is the one the end menu names Beautiful.
		QualitySettings.SetQualityLevel(4);
		Load("Benchmark");
		// With 0.1-second frames every counter reads 10 frames per second.
		Frames(10f, 0.1f);
		Assert.Equal("Time : 10", Text("Canvas/TimeElapsed"));
		Assert.Equal("FPS: 10", Text("Canvas/FPSText"));
		Assert.Equal("AVG  : 10", Text("Canvas/AvgFPS"));
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(EnemyController)));
		// 10 + 171 = 181 seconds passes the three-minute mark, so the run has ended: the player is
		// gone and the end menu reports 180 s.
		Frames(171f, 0.1f);
		Assert.Null(Obj("Player"));
		Assert.Equal(":  10", Text("Canvas/EndMenu/FinalAvg"));
		// Substring(3) drops the colon and the two spaces that come before the number.
		Assert.InRange(int.Parse(Text("Canvas/EndMenu/FinalHigh").Substring(3)), 10, 12);
		Assert.InRange(int.Parse(Text("Canvas/EndMenu/FinalLow").Substring(3)), 8, 10);
		Assert.Equal(":  180s", Text("Canvas/EndMenu/FinalTime"));
		Assert.Equal(":  Beautiful", Text("Canvas/EndMenu/Quality"));
		Assert.Equal(":  1280 x 720", Text("Canvas/EndMenu/Resolution"));
		// Reload starts the benchmark over, with a new player and no end menu.
		Do("click Canvas/EndMenu/Reload");
		Frames(0.2f);
		Assert.NotNull(Obj("Player"));
		Assert.Null(Obj("Canvas/EndMenu"));
	}

	[Fact]
	public void BenchmarkCountsWithTheFpsCounterSettingOff()
	{
		// This test sets no fpsCounter value, yet the average is still shown as 10.
		Load("Benchmark");
		Frames(2f, 0.1f);
		Assert.Equal("AVG  : 10", Text("Canvas/AvgFPS"));
	}
}
