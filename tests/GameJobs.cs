using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameJobs : Play
{
	static Transform Player { get { return Obj("Player").transform; } }
	static GameManager Gm { get { return Find<GameManager>("GameManager"); } }
	static T[] All<T>() { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	static void StartGame(string scene = "Game")
	{
		PlayerPrefs.SetInt("completedTut", 1);
		Load(scene);
	}

	[Fact]
	public void TutorialFreezesTheFirstGameUntilItEnds()
	{
		Load("Game");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Move", Text("Canvas/Tutorial/Header"));
		Do("drag Canvas/MoveJoystick 1 0");
		Frames(0.5f);
		Assert.Equal(0f, Player.position.x);
		Do("click Canvas/Tutorial/Next");
		Do("click Canvas/Tutorial/Next");
		Assert.Equal("Ready", Text("Canvas/Tutorial/Next/Text"));
		Do("set Canvas/Tutorial/Difficulty 3");
		Assert.Equal(3, PlayerPrefs.GetInt("gameDifficulty"));
		Do("click Canvas/Tutorial/Next");
		Frames(0.5f);
		Assert.Null(Obj("Canvas/Tutorial"));
		Assert.True(Player.position.x > 1f);
		Assert.Equal(1, PlayerPrefs.GetInt("completedTut"));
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
		Do("drag Canvas/MoveJoystick 0 1");
		Do("drag Canvas/AimJoystick 0 -1");
		Frames(1f);
		Do("release Canvas/MoveJoystick");
		Assert.InRange(Player.position.y, 4.5f, 5.5f);
		Assert.True(Player.up.y < -0.9f);
		Projectile[] shots = All<Projectile>();
		Assert.InRange(shots.Length, 15, 25);
		Assert.True(shots.Max(s => Player.position.y - s.transform.position.y) > 5f);
		Frames(1f);
		Assert.InRange(Camera.main.transform.position.y, 4.8f, 5.2f);
	}

	[Fact]
	public void FloorTilesFollowTheRunAndLevelsChangeWithDistance()
	{
		PlayerPrefs.SetInt("movementSpeed", 10);
		StartGame();
		Frames(0.1f);
		Transform tiles = Obj("Tiles").transform;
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
		Assert.True(tiles.childCount <= 7);
	}
}
