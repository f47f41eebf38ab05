/*
 * Checks the values the game's behaviour rests on. First comes hex colour conversion. Then, in the
 * Game scene: enemy stats and kill scores per difficulty, level names by distance, transition and
 * blocked tiles, shot damage arithmetic, powerup stacking and upgrade levels. Last come scene
 * buttons, the back-key reset and benchmark averaging. GameRules saves the difficulty before each
 * quiet load and compares floats with a tolerance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ColourRules
{
	[Fact]
	public void HexColoursConvertBothWays()
	{
		// hexToColor accepts both '#' and '0x' prefixes, and six digits give an alpha of 255.
		// colorToHex writes eight uppercase digits in RGBA order.
		Color32 c = "#FF0080".hexToColor();
		Assert.Equal(new byte[] { 255, 0, 128, 255 }, new[] { c.r, c.g, c.b, c.a });
		Assert.Equal("5AFF9957", ((Color32)"0x5AFF9957".hexToColor()).colorToHex());
		Assert.Equal("FF0080FF", new Color32(255, 0, 128, 255).colorToHex());
	}
}

/// <summary>The rules that the endless game's jobs rest on: difficulty, scores, levels, tiles, damage and powerups.</summary>
public class GameRules : Play
{
	static GameManager Gm { get { return Find<GameManager>("GameManager"); } }
	static TileMaker Tm { get { return Camera.main.GetComponent<TileMaker>(); } }
	static Transform Player { get { return Obj("Player").transform; } }

	static void Quiet(int difficulty = 1)
	{
		PlayerPrefs.SetInt("completedTut", 1);
		PlayerPrefs.SetInt("gameDifficulty", difficulty);
		Load("Game");
		Gm.SetAllowSpawns(false);
		Frames(0.1f);
	}

	static EnemyController Spawn(Vector3 at)
	{
		Transform slot = new GameObject("Slot").transform;
		new GameObject("Point").transform.SetParent(slot, false);
		Gm.SetAllowSpawns(true);
		EnemyController e = Object.Instantiate(Gm.enemies[0], at, Quaternion.identity, slot).GetComponent<EnemyController>();
		Frames(0.02f, 0.02f);
		Gm.SetAllowSpawns(false);
		return e;
	}

	/// <summary>
	/// Each row gives a difficulty with the expected enemy health, damage, fire rate and turn
	/// speed, and the score for 10 base points.
	/// </summary>
	[Theory]
	[InlineData(0, 75f, 5f, 1.35f, 2.5f, 5)]
	[InlineData(1, 100f, 10f, 1f, 5f, 10)]
	[InlineData(2, 110f, 13f, 0.85f, 6.75f, 12)]
	[InlineData(3, 130f, 17.5f, 0.7f, 9f, 15)]
	public void EnemiesAndKillScoresScaleWithDifficulty(int difficulty, float health, float damage, float fireRate, float turn, int score)
	{
		Quiet(difficulty);
		// Two enemies are spawned so that stats applied to the first cannot add up on the second.
		for (int i = 0; i < 2; i++)
		{
			EnemyStats s = Spawn(new Vector3(0, 20f, 0)).GetStats();
			Assert.Equal(new[] { health, damage, fireRate, turn }, new[] { s.health, s.damage, s.fireRate, s.turnSpeed }, new Close());
		}
		Gm.AddScore(10);
		Assert.Equal(score, Gm.score);
		// With multiplier 2, the second AddScore(10) adds twice the difficulty score. At
		// difficulty 2 that is 12 plus 24, giving 36, and the newest HUD child reads "+24".
		Gm.SetPointsMultiplier(2);
		Gm.AddScore(10);
		Assert.Equal(score * 3, Gm.score);
		Transform hud = Obj("Canvas/MenuCanvas").transform;
		Assert.Equal("+" + score * 2, hud.GetChild(hud.childCount - 1).GetComponent<UnityEngine.UI.Text>().text);
	}

	class Close : System.Collections.Generic.IEqualityComparer<float>
	{
		/// <summary>
		/// The tolerance is 0.001. The constant hash sends every pair to Equals.
		/// </summary>
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-3f; }
		public int GetHashCode(float f) { return 0; }
	}

	[Fact]
	public void LevelsFollowDistanceThenHardAndControlRoomAlternate()
	{
		Quiet(3);
		// At difficulty 3, each distance mark maps to a level name, and beyond 1960 hard and
		// controlRoom alternate. Warehouse carries boosts of 1.55 and 50, and the last mark 1.9
		// and 120.
		string[] levels = { "office", "executive", "warehouse", "newOffice", "garbage", "factory", "factoryOffice", "lab", "prehard", "hard", "controlRoom", "hard", "controlRoom" };
		float[] marks = { 90, 260, 510, 760, 860, 1110, 1360, 1560, 1860, 1960, 2510, 2610, 3110 };
		for (int i = 0; i < marks.Length; i++)
		{
			Player.position = new Vector3(marks[i], 0, 0);
			Frames(0.05f);
			Assert.Equal(levels[i], Gm.levelProgress);
			if (levels[i] == "warehouse") Assert.Equal(new[] { 1.55f, 50f }, new[] { Gm.enemyAttackBoost, Gm.enemyHealthBoost });
		}
		Assert.Equal(new[] { 1.9f, 120f }, new[] { Gm.enemyAttackBoost, Gm.enemyHealthBoost });
	}

	[Fact]
	public void TransitionTilesComeOnceFlipOnTheLeftAndBlockedTilesTakeTheLevelColour()
	{
		Quiet();
		Transform from = Obj("Tiles").transform.GetChild(0);
		// A level's transition tile is made only on its first step, so the second warehouse step
		// yields an ordinary tile. Returning to hard after controlRoom gives hard2Transition.
		string[] steps = { "warehouse", "warehouse", "hard", "controlRoom", "hard" };
		string[] made = { "warehouseTransition", "warehouseTile0", "hardTransition", "controlRoomTransition", "hard2Transition" };
		Transform tile = null;
		for (int i = 0; i < steps.Length; i++)
		{
			Gm.levelProgress = steps[i];
			Tm.MakeNewHorizontalTile(-1, from, 10f);
			tile = Obj("Tiles").transform.GetChild(Obj("Tiles").transform.childCount - 1);
			Assert.Equal(made[i] + "(Clone)", tile.name);
			// Every tile made to the left sits 10 units left and has a right neighbour, and all
			// but the ordinary one are flipped.
			Assert.Equal(i != 1, tile.GetComponent<SpriteRenderer>().flipX);
			Assert.True(tile.GetComponent<Tilling>().hasRightTile);
			Assert.Equal(from.position.x - 10f, tile.position.x);
		}
		Frames(0.05f);
		Assert.True(tile.Find("Wall/Sign").right.x < -0.9f);
		// With a fixed seed, BlockA is active on between 1 and 9 of ten office tiles, so the
		// choice varies between tiles.
		Random.InitState(1);
		Transform[] offices = Enumerable.Range(0, 10).Select(i => Object.Instantiate(Tm.officeTilesTwo[0]).transform).ToArray();
		Frames(1f);
		Assert.InRange(offices.Count(t => t.Find("Blocks/BlockA").gameObject.activeSelf), 1, 9);
		Assert.True(offices[0].Find("Fan").up.x < -0.9f);
		blockedColour colours = Tm.blockedTilePrefab.GetComponent<blockedColour>();
		// Each tile hands the blocked tile a floor colour: warehouse gives warehouse, the prehard
		// transition gives lab, control room gives prehard and office gives office.
		var cases = new[] { new { tile = Tm.warehouseTilesList[0], colour = colours.warehouseFloorColour },
			new { tile = Tm.prehardTransitionTile, colour = colours.labFloorColour },
			new { tile = Tm.controlRoomTileList[0], colour = colours.prehardFloorColour },
			new { tile = Tm.officeTilesTwo[0], colour = colours.officeFloorColour } };
		foreach (var c in cases)
		{
			Tm.spawnBlockedTile(Object.Instantiate(c.tile).transform);
			Transform blocked = Obj("BlockedTiles").transform;
			Assert.Equal(c.colour, blocked.GetChild(blocked.childCount - 1).GetChild(1).GetComponent<SpriteRenderer>().color);
		}
	}

	[Fact]
	public void ShotDamageFollowsArmourEnemyBoostAndLaserUpgrades()
	{
		// With armourStrength 5 an enemy bullet takes 4.6 health. An attack boost of 1.5 makes
		// that 6.9 (4.6 × 1.5). The bullet is parented to the enemy and the laser to the player,
		// and laserDamage 4 takes the enemy from 100 to 60.
		PlayerPrefs.SetInt("armourStrength", 5);
		PlayerPrefs.SetInt("laserDamage", 4);
		Quiet();
		PlayerController pc = Player.GetComponent<PlayerController>();
		EnemyController enemy = Spawn(Player.position + new Vector3(0, 1.6f, 0));
		Transform bullet = enemy.GetComponent<EnemyAttack>().projectilePrefab;
		Object.Instantiate(bullet, Player.position + new Vector3(0.7f, 0, 0), Quaternion.Euler(0, 0, 90), enemy.transform);
		Frames(0.04f, 0.02f);
		Assert.Equal(100f - 4.6f, pc.health, 3);
		Gm.enemyAttackBoost = 1.5f;
		Object.Instantiate(bullet, Player.position + new Vector3(0.7f, 0, 0), Quaternion.Euler(0, 0, 90), enemy.transform);
		Frames(0.04f, 0.02f);
		Assert.Equal(100f - 4.6f - 6.9f, pc.health, 3);
		Transform laser = Player.GetComponent<PlayerAttack>().projectilePrefab;
		Transform shot = Object.Instantiate(laser, enemy.transform.position - new Vector3(0, 0.7f, 0), Quaternion.identity, Player);
		Assert.Equal(Color.white, shot.GetComponent<SpriteRenderer>().color);
		Frames(0.04f, 0.02f);
		Assert.Equal(60f, enemy.health);
	}

	[Fact]
	public void DamageBoostsStackAndASecondBombDoesNotExtendThePause()
	{
		Quiet();
		PowerUps powerups = Player.GetComponent<PowerUps>();
		powerups.Bomb();
		Frames(10f, 0.5f);
		powerups.Bomb();
		powerups.BoostDamage();
		powerups.BoostDamage();
		Assert.Equal(125f, Player.GetComponent<PlayerStats>().damage);
		Frames(20.5f, 0.5f);
		Assert.True(Gm.SpawnsAllowed());
		Frames(10f, 0.5f);
		Assert.Equal(20f, Player.GetComponent<PlayerStats>().damage);
	}

	[Fact]
	public void UpgradeLevelsAboveOneChangeThePlayer()
	{
		// startingHealth 3 with doubleHealth starts the player at 230. movementSpeed 1 gives a
		// velocity of 5, and level 3 gives 6.5.
		PlayerPrefs.SetInt("startingHealth", 3);
		PlayerPrefs.SetInt("movementSpeed", 1);
		PlayerPrefs.SetString("activePerk", "doubleHealth");
		Quiet();
		Assert.Equal(230f, Player.GetComponent<PlayerController>().health);
		Do("drag Canvas/MoveJoystick 1 0");
		Frames(1f);
		Assert.Equal(5f, Player.GetComponent<Rigidbody2D>().velocity.x, 3);
		PlayerPrefs.SetInt("movementSpeed", 3);
		Quiet();
		Do("drag Canvas/MoveJoystick 1 0");
		Frames(0.1f);
		Assert.Equal(6.5f, Player.GetComponent<Rigidbody2D>().velocity.x, 3);
	}
}

public class MenuRules : Play
{
	[Fact]
	public void EveryMenuButtonLoadsItsScene()
	{
		// Each entry is scene:button:target, with the arena names spelled as in the scenes.
		var buttons = new[] { "MainMenu:Play:Game", "MainMenu:Areana:AreanaPicker", "MainMenu:Benchmark:Benchmark", "AreanaPicker:MainMenu:MainMenu" }
			.Concat(new[] { "AreanaOne", "AreanaTwo", "AreanaThree", "AreanaFour", "AreanaFive", "AreanaDoom", "LabAreana", "ExecutiveAreana" }.Select(a => "AreanaPicker:" + a + ":" + a));
		foreach (string[] b in buttons.Select(b => b.Split(':')))
		{
			Load(b[0]);
			Do("click Canvas/" + b[1]);
			Frames(0.2f);
			Assert.Equal(b[2], UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void BackCountResetsAfterSixSecondsAndAConfirmedQuitSkipsTheDialog()
	{
		Load("MainMenu");
		// Two presses 6.5 s apart both print the first-press message, so the count has reset and
		// nothing quits. With QuitWarning saved as 1, Quit exits without the dialog.
		Do("key Escape");
		Frames(6.5f);
		Do("key Escape");
		Assert.Equal(2, Printed.Split("Press back again to exit").Length - 1);
		Assert.False(Application.quitRequested);
		PlayerPrefs.SetInt("QuitWarning", 1);
		Do("click Canvas/Quit");
		Assert.DoesNotContain("Quit Game?", Printed);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void BenchmarkAverageSkipsZeroReadingsForTheLow()
	{
		Load("Benchmark");
		BenchmarkManager bm = Find<BenchmarkManager>("BenchmarkManager");
		// The average includes the zero, (0 + 59.8 + 30 + 61) / 4 = 37.7, shown as 37. The low
		// skips the zero and is 30.
		foreach (float fps in new[] { 0f, 59.8f, 30f, 61f })
		{
			bm.fpsCounter.lastFramerate = fps;
			bm.AddToAvg();
		}
		Assert.Equal("AVG  : 37", Text("Canvas/AvgFPS"));
		Assert.Equal(new[] { 30f, 61f }, new[] { bm.lowFPS, bm.highFPS });
		// Quality levels 0 to 5 map to these names in order.
		string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		for (int level = 0; level < 6; level++)
		{
			QualitySettings.SetQualityLevel(level);
			Assert.Equal(names[level], bm.GetQualityString());
		}
	}
}
