/*
 * Plays the Game scene through the Play helpers to check the tutorial, joystick movement and
 * firing, the floor tiles and level changes, and how each enemy kind behaves. Most tests mark the
 * tutorial done through StartGame, then move the player or hand-place enemies and let frames run
 * before asserting positions, sprites, health and saved values. Spawn builds a two-point patrol
 * slot beside the player and instantiates an enemy prefab from the GameManager's pools into it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameJobs : Play
{
	static Transform Player { get { return Obj("Player").transform; } }
	static GameManager Gm { get { return Find<GameManager>("GameManager"); } }
	/// <summary>
	/// Uses FindObjectsOfType, so only components on active objects are returned.
	/// </summary>
	static T[] All<T>() { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	static void StartGame(string scene = "Game")
	{
		PlayerPrefs.SetInt("completedTut", 1);
		Load(scene);
	}

	[Fact]
	public void TutorialFreezesTheFirstGameUntilItEnds()
	{
		// No completedTut value is set, so the tutorial opens and time stands at 0.
		Load("Game");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Move", Text("Canvas/Tutorial/Header"));
		// The drag has no effect while time is frozen, so x stays at 0.
		Do("drag Canvas/MoveJoystick 1 0");
		Frames(0.5f);
		Assert.Equal(0f, Player.position.x);
		Do("click Canvas/Tutorial/Next");
		Do("click Canvas/Tutorial/Next");
		// Two Next clicks reach the last page, whose button reads Ready; the third click closes
		// the tutorial and starts time.
		Assert.Equal("Ready", Text("Canvas/Tutorial/Next/Text"));
		Do("set Canvas/Tutorial/Difficulty 3");
		Assert.Equal(3, PlayerPrefs.GetInt("gameDifficulty"));
		Do("click Canvas/Tutorial/Next");
		Frames(0.5f);
		Assert.Null(Obj("Canvas/Tutorial"));
		Assert.True(Player.position.x > 1f);
		Assert.Equal(1, PlayerPrefs.GetInt("completedTut"));
		// A second load finds completedTut saved as 1 and skips the tutorial.
		Load("Game");
		Assert.Null(Obj("Canvas/Tutorial"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void JoysticksMoveAndAimWhileTheDroneFiresAndTheCameraFollows()
	{
		PlayerPrefs.SetInt("fireRate", 5);
		PlayerPrefs.SetString("activeAccessory", "guns");
		StartGame();
		// Moves up while aiming down, then checks the result after one second.
		Do("drag Canvas/MoveJoystick 0 1");
		Do("drag Canvas/AimJoystick 0 -1");
		Frames(1f);
		Do("release Canvas/MoveJoystick");
		Assert.InRange(Player.position.y, 4.5f, 5.5f);
		Assert.True(Player.up.y < -0.9f);
		Projectile[] shots = All<Projectile>();
		// With fireRate 5 and the guns accessory, between 15 and 25 shots exist after that second,
		// and some are more than 5 units below the player.
		Assert.InRange(shots.Length, 15, 25);
		Assert.True(shots.Max(s => Player.position.y - s.transform.position.y) > 5f);
		Do("release Canvas/AimJoystick");
		// Two seconds after the move stick is let go, the camera has caught up with the player
		// near y = 5.
		Frames(2f);
		Assert.InRange(Camera.main.transform.position.y, 4.8f, 5.2f);
		// With the aim stick released, the drone turns toward the pointer's world position.
		Vector2 toPointer = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Player.position;
		Assert.True(Vector2.Distance(Player.up, toPointer / toPointer.magnitude) < 0.1f);
	}

	[Fact]
	public void FloorTilesFollowTheRunAndLevelsChangeWithDistance()
	{
		// Speed 10 carries the player past the level change within 26 seconds.
		PlayerPrefs.SetInt("movementSpeed", 10);
		StartGame();
		// Damage is off so enemies met on the way cannot end the run.
		Obj("Player").GetComponent<PlayerStats>().canTakeDamage = false;
		Frames(0.1f);
		Transform tiles = Obj("Tiles").transform;
		// A run starts with two floor tiles, a blocked tile and the start arrows.
		Assert.Equal(2, tiles.childCount);
		Assert.NotNull(Obj("BlockedTiles/BlockedTile(Clone)"));
		Assert.NotNull(Obj("Canvas/StartArrows"));
		Do("drag Canvas/MoveJoystick 1 0");
		Frames(26f);
		Assert.Null(Obj("Canvas/StartArrows"));
		Assert.Equal("executive", Gm.levelProgress);
		Assert.Contains(Enumerable.Range(0, tiles.childCount), i => tiles.GetChild(i).name == "executiveTransition(Clone)");
		Transform blocked = Obj("BlockedTiles").transform;
		Assert.True(blocked.GetChild(blocked.childCount - 1).position.x > 100f);
		// Tiles left behind are removed, so at most seven remain.
		Assert.True(tiles.childCount <= 7);
		// Enemies are grouped by their parent's parent; at least one such group holds exactly two.
		Assert.Contains(All<EnemyController>().GroupBy(e => e.transform.parent.parent), slots => slots.Count() == 2);
	}

	[Fact]
	public void EnemiesSpotChaseFireAndDieForScoreAndADrop()
	{
		PlayerPrefs.SetInt("luck", 12);
		StartGame();
		Frames(0.1f);
		// The rightmost enemy at the start is expected to be an Assault.
		EnemyController enemy = All<EnemyController>().OrderBy(e => e.transform.position.x).Last();
		Assert.Equal("Assault", enemy.GetStats().type);
		// Five units to its left at the same height.
		Player.position = new Vector3(enemy.transform.position.x - 5f, enemy.transform.position.y, 0);
		Frames(3f);
		// After three seconds it has left patrol, closed to about 3 units and already hurt the
		// player.
		Assert.False(enemy.GetComponent<EnemyMovement>().isPatrolling);
		Assert.InRange(Vector2.Distance(enemy.transform.position, Player.position), 2.9f, 3.5f);
		Assert.True(Find<Slider>("Canvas/MenuCanvas/HealthSlider").value < 1f);
		// Aiming right fires at the enemy until it dies.
		Do("drag Canvas/AimJoystick 1 0");
		Frames(3f);
		Assert.True(enemy.isDead);
		// A dead enemy hides its Part1 child instead of vanishing at once; it is gone 20 seconds
		// later.
		Assert.False(enemy.transform.Find("Part1").gameObject.activeSelf);
		Assert.Equal(1, Gm.enemiesKilled);
		Assert.Equal("10", Text("Canvas/MenuCanvas/ScoreText"));
		Assert.Single(All<Powerup>());
		Frames(20f, 0.5f);
		// The overloaded == treats a destroyed enemy as null.
		Assert.True(enemy == null);
	}

	// An enemy of the level pools put at a patrol slot, as GameManager.EnemySpawner places them.
	static EnemyController Spawn(string kind, float dx)
	{
		// The prefab is looked up by name in both the normal and the hard pools.
		Transform prefab = Gm.enemies.Concat(Gm.hardEnemies).First(e => e.name == kind);
		Transform slot = new GameObject("Slot").transform;
		slot.position = Player.position + new Vector3(dx, 0, 0);
		foreach (float x in new[] { -1.5f, 1.5f }) new GameObject("Point").transform.SetParent(slot, false);
		// The points were parented without keeping world position, so these local positions put
		// them 1.5 units on either side of the slot.
		slot.GetChild(0).localPosition = new Vector3(-1.5f, 0, 0);
		slot.GetChild(1).localPosition = new Vector3(1.5f, 0, 0);
		// Instantiated as a child of the slot, at the slot's position.
		return Object.Instantiate(prefab, slot.position, Quaternion.identity, slot).GetComponent<EnemyController>();
	}

	static float Health { get { return Obj("Player").GetComponent<PlayerController>().health; } }

	[Fact]
	public void FlamerSuicideSecurityAndMineAttackInTheirOwnWays()
	{
		PlayerPrefs.SetInt("luck", 0);
		StartGame();
		Frames(0.1f);
		// Two units away, the flamer's particles play and leave the player between 60 and 90
		// health after half a second.
		Flamer flamer = Spawn("Flamer", 2f).GetComponent<Flamer>();
		Frames(0.5f);
		Assert.True(flamer.part.isPlaying);
		Assert.InRange(Health, 60f, 90f);
		// Destroying the slot removes the flamer with it.
		Object.Destroy(flamer.transform.parent.gameObject);
		Frames(0.1f);
		float before = Health;
		// The suicide enemy reaches the player and dies within a second, dealing exactly 40
		// damage.
		EnemyController suicide = Spawn("Suicide", 2.5f);
		Frames(1f);
		Assert.True(suicide.isDead);
		Assert.Equal(before - 40f, Health);
		Assert.Equal(5f, suicide.GetStats().speed);
		// A security enemy five units away stops the player from firing.
		Spawn("Security", 5f);
		Frames(1.5f);
		Assert.False(Obj("Player").GetComponent<PlayerAttack>().canFire);
		// A mine 1.8 units behind the player turns red; standing on it kills the mine and ends the
		// game.
		EnemyController mine = Spawn("Mine", -1.8f);
		Frames(0.1f);
		Assert.Equal(Color.red, mine.GetComponent<SpriteRenderer>().color);
		Player.position = mine.transform.position;
		Frames(0.1f);
		Assert.True(mine.isDead);
		Assert.True(Gm.IsGameOver());
	}

	[Fact]
	public void StealthShowsUpCloseTurretsTurnForkliftsKeepPatrolling()
	{
		StartGame();
		Frames(0.1f);
		// Six units away a stealth enemy keeps its hidden sprite; at three units it switches to
		// StealthVisible.
		EnemyController stealth = Spawn("Stealth", 6f);
		Frames(0.2f);
		Assert.Equal("Stealth", stealth.GetComponent<SpriteRenderer>().sprite.name);
		Player.position = stealth.transform.position - new Vector3(3f, 0, 0);
		Frames(0.1f);
		Assert.Equal("StealthVisible", stealth.GetComponent<SpriteRenderer>().sprite.name);
		// A boost of 50 keeps the next stealth enemy alive through 10 damage, so the hit alone
		// must reveal it 12 units away.
		Gm.enemyHealthBoost = 50f;
		EnemyController hit = Spawn("Stealth", -12f);
		Frames(0.1f);
		hit.TakeDamage(10f);
		Frames(0.1f);
		Assert.Equal("StealthVisible", hit.GetComponent<SpriteRenderer>().sprite.name);

		// Damage does not take a forklift out of patrol.
		EnemyController forklift = Spawn("Falklift", -6f);
		forklift.TakeDamage(10f);
		Frames(0.5f);
		Assert.True(forklift.GetComponent<EnemyMovement>().isPatrolling);

		// In the prehard stage each new horizontal tile carries a turret, so two calls give two
		// turrets.
		Gm.levelProgress = "prehard";
		TileMaker tm = Camera.main.GetComponent<TileMaker>();
		Transform tile = Obj("Tiles").transform.GetChild(0);
		tm.MakeNewHorizontalTile(1, tile, 10f);
		tm.MakeNewHorizontalTile(1, tile, 10f);
		Frames(0.1f);
		EnemyController[] turrets = All<EnemyController>().Where(e => e.GetStats().type == "Turrent").ToArray();
		Assert.Equal(2, turrets.Length);
		Vector3 at = turrets[0].transform.position;
		// With the player five units above, the first turret keeps its position over two seconds
		// and only turns.
		Player.position = at + new Vector3(0, 5f, 0);
		Frames(2f);
		Assert.Equal(at, turrets[0].transform.position);
		Assert.True(turrets[0].transform.right.y < -0.9f);
	}
}
