using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The endless game's hazards, powerups, abilities, perks and looks, played with spawns held off where enemies would get in the way.</summary>
public class PlayJobs : Play
{
	static Transform Player { get { return Obj("Player").transform; } }
	static PlayerController Pc { get { return Obj("Player").GetComponent<PlayerController>(); } }
	static PlayerStats Stats { get { return Obj("Player").GetComponent<PlayerStats>(); } }
	static GameManager Gm { get { return Find<GameManager>("GameManager"); } }
	static TileMaker Tm { get { return Camera.main.GetComponent<TileMaker>(); } }

	static void Quiet()
	{
		PlayerPrefs.SetInt("completedTut", 1);
		Load("Game");
		Gm.SetAllowSpawns(false);
		Frames(0.1f);
	}

	// A tile prefab placed so that its part lies on the player.
	static Transform Place(GameObject tile, string part)
	{
		Transform t = Object.Instantiate(tile).transform;
		Transform p = t.Find(part);
		t.position = Player.position - (p.position - t.position);
		return p;
	}

	static void Pick(string kind)
	{
		Object.Instantiate(Gm.powerups.First(p => p.name == "Powerup" + kind), Player.position + new Vector3(1f, 0, 0), Quaternion.identity);
		Frames(0.1f);
	}

	[Fact]
	public void DeathWallLaserWallsTrapsAndSeeThroughDecor()
	{
		Quiet();
		Player.position = new Vector3(-1f, 0, 0);
		Frames(29f, 0.1f);
		Assert.Null(Obj("DeathWall(Clone)"));
		Frames(1.5f);
		Assert.NotNull(Obj("DeathWall(Clone)"));
		Assert.Equal(75f, Pc.health);

		Transform plant = Place(Tm.officeTilesTwo[0], "Plant");
		Frames(0.1f);
		Assert.InRange(plant.GetComponent<SpriteRenderer>().color.a, 0.6f, 0.63f);
		Player.position += new Vector3(0, 3f, 0);
		Frames(0.1f);
		Assert.Equal(Color.white, plant.GetComponent<SpriteRenderer>().color);
		Place(Tm.warehouseTilesList[0], "Trap");
		Frames(0.1f);
		Assert.Equal(65f, Pc.health);
		Place(Tm.tilesList[1], "LaserWall");
		for (int i = 0; i < 25 && Pc.health == 65f; i++) Frames(0.1f);
		Assert.True(Pc.health < 50f);
	}

	[Fact]
	public void PowerupsShareOneCountdown()
	{
		PlayerPrefs.SetInt("powerupRadius", 2);
		Quiet();
		Pick("BoostDamage");
		Assert.Equal(50f, Stats.damage);
		Assert.Equal("29", Text("Canvas/MenuCanvas/PowerupTimer"));
		Assert.Equal("iconBoostDamage", Find<Image>("Canvas/MenuCanvas/PowerupImage").sprite.name);
		Pc.TakeDamage(60f);
		Pick("HealthPlus");
		Assert.Equal(90f, Pc.health);
		Pick("HealthPlusTimed");
		Frames(3f);
		Assert.Equal(100f, Pc.health);
		Pick("BoostArmor");
		Assert.False(Stats.canTakeDamage);
		Assert.True(Player.Find("Shield").gameObject.activeSelf);
		Frames(25f, 0.5f);
		Assert.Equal(50f, Stats.damage);
		Frames(5f, 0.5f);
		Assert.Equal(20f, Stats.damage);
		Assert.True(Stats.canTakeDamage);
		Assert.Equal("", Text("Canvas/MenuCanvas/PowerupTimer"));
		Assert.Null(Obj("Canvas/MenuCanvas/PowerupImage"));

		Gm.SetAllowSpawns(true);
		Tm.MakeNewHorizontalTile(1, Player, 10f);
		Frames(0.1f);
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(EnemyController)));
		Pick("Bomb");
		Assert.True(Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>().All(e => e.isDead));
		Assert.False(Gm.SpawnsAllowed());
	}

	[Fact]
	public void PerkButtonDeploysTheAbilityThenCoolsDown()
	{
		PlayerPrefs.SetString("activeAbility", "decoy");
		PlayerPrefs.SetInt("deployTime", 5);
		Quiet();
		Button perk = Find<Button>("Canvas/MenuCanvas/PerkButton");
		Assert.Equal("decoy", perk.image.sprite.name);
		Assert.False(perk.interactable);
		Frames(79.5f, 0.25f);
		Assert.False(perk.interactable);
		Frames(1f, 0.25f);
		Assert.True(perk.interactable);
		Do("click Canvas/MenuCanvas/PerkButton");
		Assert.True(Pc.hasDecoy);
		Assert.NotNull(Obj("Decoy(Clone)"));
		Assert.False(perk.interactable);
		Frames(10.5f, 0.25f);
		Assert.Null(Obj("Decoy(Clone)"));
	}

	[Fact]
	public void EachAbilityActsWhenDeployed()
	{
		PlayerPrefs.SetString("activeAbility", "refilHealth");
		PlayerPrefs.SetInt("deployTime", 15);
		Quiet();
		PlayerController pc = Pc;
		PlayerStats stats = Stats;
		pc.TakeDamage(30f);
		Do("click Canvas/MenuCanvas/PerkButton");
		Assert.Equal(100f, pc.health);
		foreach (string ability in new[] { "shield", "slowMotion", "instaKill", "jammer" })
		{
			Frames(0.1f);
			PlayerPrefs.SetString("activeAbility", ability);
			Do("click Canvas/MenuCanvas/PerkButton");
		}
		Assert.False(stats.canTakeDamage);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(40f, stats.damage);
		Assert.True(pc.jammerActive);
		Assert.Equal("Player(jammer)", pc.name);
		Frames(10f, 0.25f);
		Assert.Equal(1f, Time.timeScale);
		Frames(30f, 0.25f);
		Assert.Equal(20f, stats.damage);
		Assert.Equal("Player", pc.name);
		Assert.True(stats.canTakeDamage);
	}
}
