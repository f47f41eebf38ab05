/*
 * Plays the Game scene with the tutorial marked done and enemy spawns off. Tiles, powerups and
 * enemies are then placed right at the player, and health, damage, timers and looks are checked
 * over stepped frames. The helper properties look up the player, GameManager and the camera's
 * TileMaker afresh on every use, because each Load replaces the scene's objects. Tests that need
 * enemies turn spawns on only for the moment a tile or enemy is made, then turn them off again.
 */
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

	/// <summary>
	/// completedTut must be saved before the load so the game starts without the tutorial. After
	/// spawns are switched off, 0.1 s of frames lets the scene settle.
	/// </summary>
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
		// The tile root is offset by the part's position relative to it. For example, a part at
		// root + (2, 1) with the player at (5, 0) puts the root at (3, -1).
		Transform t = Object.Instantiate(tile).transform;
		Transform p = t.Find(part);
		t.position = Player.position - (p.position - t.position);
		return p;
	}

	static void Pick(string kind)
	{
		// The prefab is chosen by the name "Powerup" + kind, and First throws if no prefab has
		// that name. It is dropped one unit right of the player, and 0.1 s of frames gives it time
		// to be collected.
		Object.Instantiate(Gm.powerups.First(p => p.name == "Powerup" + kind), Player.position + new Vector3(1f, 0, 0), Quaternion.identity);
		Frames(0.1f);
	}

	[Fact]
	public void DeathWallLaserWallsTrapsAndSeeThroughDecor()
	{
		Quiet();
		// The player moves to x = -1. The death wall is absent after 29 s and present by 30.5 s,
		// and its hit takes health from 100 to 75.
		Player.position = new Vector3(-1f, 0, 0);
		Frames(29f, 0.1f);
		Assert.Null(Obj("DeathWall(Clone)"));
		Frames(1.5f);
		Assert.NotNull(Obj("DeathWall(Clone)"));
		Assert.Equal(75f, Pc.health);

		// A plant placed on the player fades to an alpha between 0.6 and 0.63. Moving three units
		// up restores plain white.
		Transform plant = Place(Tm.officeTilesTwo[0], "Plant");
		Frames(0.1f);
		Assert.InRange(plant.GetComponent<SpriteRenderer>().color.a, 0.6f, 0.63f);
		Player.position += new Vector3(0, 3f, 0);
		Frames(0.1f);
		Assert.Equal(Color.white, plant.GetComponent<SpriteRenderer>().color);
		// The trap takes health from 75 to 65 and shows sparks that are gone one second later.
		Place(Tm.warehouseTilesList[0], "Trap");
		Frames(0.1f);
		Assert.Equal(65f, Pc.health);
		Assert.NotNull(Obj("Sparks(Clone)"));
		Frames(1f);
		Assert.Null(Obj("Sparks(Clone)"));
		Place(Tm.tilesList[1], "LaserWall");
		// The loop waits up to 2.5 s, in 0.1 s steps, for the laser wall's first hit, then
		// requires health below 50.
		for (int i = 0; i < 25 && Pc.health == 65f; i++) Frames(0.1f);
		Assert.True(Pc.health < 50f);
	}

	[Fact]
	public void PowerupsShareOneCountdown()
	{
		PlayerPrefs.SetInt("powerupRadius", 2);
		Quiet();
		Pick("BoostDamage");
		// The damage boost raises damage from 20 to 50. After 0.1 s the shared timer reads 29, and
		// the image shows the boost's icon.
		Assert.Equal(50f, Stats.damage);
		Assert.Equal("29", Text("Canvas/MenuCanvas/PowerupTimer"));
		Assert.Equal("iconBoostDamage", Find<Image>("Canvas/MenuCanvas/PowerupImage").sprite.name);
		// A 60 damage hit leaves 40, HealthPlus brings that to 90, and the timed heal tops it up
		// to 100 within 3 s.
		Pc.TakeDamage(60f);
		Pick("HealthPlus");
		Assert.Equal(90f, Pc.health);
		Pick("HealthPlusTimed");
		Frames(3f);
		Assert.Equal(100f, Pc.health);
		Pick("BoostArmor");
		Assert.False(Stats.canTakeDamage);
		Assert.True(Player.Find("Shield").gameObject.activeSelf);
		// At about 28 s after the damage boost, the boost still holds. Five seconds later both the
		// damage and armour effects have ended, and the one timer text and icon are cleared.
		Frames(25f, 0.5f);
		Assert.Equal(50f, Stats.damage);
		Frames(5f, 0.5f);
		Assert.Equal(20f, Stats.damage);
		Assert.True(Stats.canTakeDamage);
		Assert.Equal("", Text("Canvas/MenuCanvas/PowerupTimer"));
		Assert.Null(Obj("Canvas/MenuCanvas/PowerupImage"));

		Gm.SetAllowSpawns(true);
		// With spawns on, a tile made 10 units ahead brings enemies. The bomb kills them all and
		// switches spawns back off.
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
		// The button shows the decoy icon and stays locked until between 79.5 and 80.5 s. Clicking
		// it deploys the decoy and locks the button again, and the decoy is gone within 10.5 s.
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
		// refilHealth heals 70 back to 100. The loop then switches the saved ability between
		// clicks 0.1 s apart, so each click deploys whatever activeAbility holds at that moment.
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
		// Slow motion ends within 10 s, taking the time scale from 0.3 back to 1. Within 30 s
		// more, instaKill's damage of 40 drops back to 20, the jammer name is removed and the
		// shield is off.
		Frames(10f, 0.25f);
		Assert.Equal(1f, Time.timeScale);
		Frames(30f, 0.25f);
		Assert.Equal(20f, stats.damage);
		Assert.Equal("Player", pc.name);
		Assert.True(stats.canTakeDamage);
	}

	static void WithPerk(string perk)
	{
		// The perk is made active and also marked owned with 1 before the load, so the game starts
		// with it applied.
		PlayerPrefs.SetString("activePerk", perk);
		PlayerPrefs.SetInt(perk, 1);
		Quiet();
	}

	[Fact]
	public void EndOfLifePerksFireOnce()
	{
		// secondWind turns the first lethal hit into a refill to 100 and deletes activePerk, so
		// the second lethal hit ends the game.
		WithPerk("secondWind");
		Pc.TakeDamage(150f);
		Assert.Equal(100f, Pc.health);
		Assert.False(PlayerPrefs.HasKey("activePerk"));
		Pc.TakeDamage(150f);
		Assert.True(Gm.IsGameOver());

		WithPerk("zombieMode");
		// zombieMode turns the player green and survives further lethal damage, but the game still
		// ends within 15.5 s.
		Pc.TakeDamage(150f);
		Assert.Equal(Color.green, Obj("Player").GetComponent<SpriteRenderer>().color);
		Pc.TakeDamage(150f);
		Assert.False(Gm.IsGameOver());
		Frames(15.5f, 0.5f);
		Assert.True(Gm.IsGameOver());

		WithPerk("selfDestruct");
		// selfDestruct kills every enemy on screen when the player dies.
		Gm.SetAllowSpawns(true);
		Tm.MakeNewHorizontalTile(1, Player, 10f);
		Frames(0.1f);
		Pc.TakeDamage(150f);
		Assert.True(Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>().All(e => e.isDead));
		Assert.True(Gm.IsGameOver());
	}

	[Fact]
	public void DoubleHealthDamageAndPointsPerks()
	{
		WithPerk("doubleHealth");
		// doubleHealth starts the player at 200 and deletes its owned key, so the perk is used up
		// by one game.
		Assert.Equal(200f, Pc.health);
		Assert.False(PlayerPrefs.HasKey("doubleHealth"));

		WithPerk("doubleDamage");
		Frames(0.5f);
		Assert.All(Object.FindObjectsOfType(typeof(Projectile)), p => Assert.Equal(Color.red, ((Projectile)p).GetComponent<SpriteRenderer>().color));

		WithPerk("doublePointsDay");
		Gm.AddScore(10);
		Assert.Equal(20, Gm.score);
	}

	[Fact]
	public void SavedLooksDressThePlayerAndContactAccessoriesHit()
	{
		PlayerPrefs.SetInt("playerSkin", 2);
		PlayerPrefs.SetInt("GlassColour", 1);
		PlayerPrefs.SetInt("activeSticker", 1);
		PlayerPrefs.SetInt("activeStickerColour", 2);
		PlayerPrefs.SetString("underGlow", "00FF00FF");
		PlayerPrefs.SetString("activeAccessory", "ram");
		Quiet();
		Transform decor = Player.Find("Decor");
		Assert.Equal("skin2", Obj("Player").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("eyes1", decor.Find("Eyes/Glass").GetComponent<SpriteRenderer>().sprite.name);
		SpriteRenderer sticker = decor.Find("Stickers/Sticker0").GetComponent<SpriteRenderer>();
		Assert.Equal("sticker1", sticker.sprite.name);
		Assert.Equal("0000FF".hexToColor(), sticker.material.GetColor("_Color"));
		Assert.Equal(Color.green, decor.Find("Underglow").GetComponent<SpriteRenderer>().color);
		Assert.True(Player.Find("Accessories/Accessory_ram").gameObject.activeSelf);
		ShotsFlyOut();

		// The ram leaves the enemy at 80 health, and the saw leaves it at 85. The taser instead
		// disables the enemy's movement.
		EnemyController enemy = Ram("Accessories/Accessory_ram");
		Assert.Equal(80f, enemy.health);
		// On death the skin and glass switch to their dead sprites and the underglow is hidden.
		Pc.TakeDamage(150f);
		Assert.Equal("deadSkin2", Obj("Player").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("deadEyes1", decor.Find("Eyes/Glass").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(decor.Find("Underglow").gameObject.activeSelf);

		PlayerPrefs.SetString("activeAccessory", "saw");
		Quiet();
		ShotsFlyOut();
		Assert.Equal(85f, Ram("Accessories/Accessory_saw").health);
		PlayerPrefs.SetString("activeAccessory", "taser");
		Quiet();
		Assert.False(Ram("Accessories/Accessory_taser").GetComponent<EnemyMovement>().enabled);
	}

	// The player's lasers pass its contact accessories and fly on.
	static void ShotsFlyOut()
	{
		Frames(1f);
		// At least one projectile must be more than three units from the player after one second.
		Assert.Contains(Object.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>(), s => Vector2.Distance(s.transform.position, Player.position) > 3f);
	}

	// An enemy from the pool put on the given accessory of the player.
	static EnemyController Ram(string accessory)
	{
		// The enemy is placed under a fresh object that has a child named Point. It is spawned 0.6
		// units above the accessory, and spawns stay on for only three 0.02 s frames before being
		// turned off.
		Transform slot = new GameObject("Slot").transform;
		new GameObject("Point").transform.SetParent(slot, false);
		Vector3 at = Player.Find(accessory).position + new Vector3(0, 0.6f, 0);
		Gm.SetAllowSpawns(true);
		EnemyController e = Object.Instantiate(Gm.enemies[0], at, Quaternion.identity, slot).GetComponent<EnemyController>();
		Frames(0.06f, 0.02f);
		Gm.SetAllowSpawns(false);
		return e;
	}
}
