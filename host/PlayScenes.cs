/*
 * Builds the play scenes in code for the modes "Endless", "Areana" and "Benchmark". Play first
 * lays down what all modes share: MenuScenes.Basics with the "GameController" tag, the HUD, the
 * pause menu and the game-over screen. It then creates the shot, enemy, powerup and hazard
 * templates under an inactive Prefabs root, then the player, and last the floor, walls and
 * spawners for the chosen mode. The static fields prefabs, gm, enemies, turret, deathStrike and
 * PlayerShot carry state between these steps, so the helpers rely on the order in which Play calls
 * them. Objects are mostly wired by assigning component fields inside the Add callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The play scenes: the endless Game, the arenas and the Benchmark, built from the project's scripts.</summary>
public static class PlayScenes
{
	/// <summary>
	/// Set at the start of each Play; every template helper parents its objects under it.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// The scene's GameManager; the HUD, Prefabs, Turrets and Arena write to it or hand it on.
	/// </summary>
	static GameManager gm;

	public static void Play(string mode)
	{
		Transform canvas;
		MenuActions ma = MenuScenes.Basics(out canvas, "GameController");
		prefabs = MenuScenes.Prefabs();
		GameObject manager = ma.gameObject;
		// The project's layer collision matrix: shots and enemies pass over the floor tiles' triggers.
		foreach (int layer in new[] { PlayerShotLayer, EnemyShotLayer, EnemyLayer }) Physics2D.IgnoreLayerCollision(layer, FloorLayer);
		// The mode string is stored on GameManager unchanged.
		gm = manager.Add<GameManager>(g => g.gameMode = mode);
		// Camera.main finds the camera that Basics tagged MainCamera; it gets an Animator here and
		// a CameraController once the player exists.
		Camera.main.gameObject.Add<Animator>();
		GameObject music = Obj("GameMusic");
		music.Add<AudioSource>();
		music.Add<GameMusicManager>(m => m.clips = new[] { Clip("song0", 90f), Clip("song1", 100f), Clip("song2", 80f) });

		Transform hud = Ui("MenuCanvas", canvas).transform;
		gm.scoreText = Text("ScoreText", hud, "0");
		gm.timerText = Text("TimerText", hud, "00 : 00");
		// The floating score text is a template under the inactive Prefabs root, with a
		// DestructionManager deathTime of 1.
		gm.plusScore = Text("PlusScore", prefabs);
		gm.plusScore.gameObject.Add<DestructionManager>(d => d.deathTime = 1f);
		Image("DamageImage", canvas);
		GameObject note = Ui("Notification", canvas);
		note.Add<Animator>();
		Text("Title", note.transform, "New record");
		Text("Note", note.transform);
		note.Add<ProgressNotification>();

		GameObject pause = Ui("PauseMenu", hud, 0, 0, false);
		foreach (string row in new[] { "Time", "Kills", "Score" })
		{
			Transform r = Ui(row, pause.transform).transform;
			Text("Label", r, row);
			Text("Value", r);
		}
		Ui("Difficulty", pause.transform).Add<Dropdown>();
		Text("Warning", pause.transform, "Difficulty changed for this game.");
		pause.Add<PauseMenuManager>();
		// Resume starts without a listener because the MenuToggle it must call does not exist yet;
		// it is wired further down.
		Button("Resume", pause.transform, null, "Resume");
		Button("MainMenu", pause.transform, () => ma.GoTo("MainMenu"), "Main menu");
		Button toggle = Button("MenuToggle", hud);
		toggle.gameObject.Add<AudioSource>();
		MenuToggle mt = toggle.gameObject.Add<MenuToggle>(m =>
		{
			m.panel = pause;
			m.MenuToggleOpen = Sprite("menuOpen");
			m.MenuToggleClose = Sprite("menuClose");
			m.menuOpen = Clip("menuOpen");
			m.menuClose = Clip("menuClose");
		});
		// Find searches only the pause menu's direct children, by name; if "Resume" were renamed
		// it would return null and GetComponent would throw.
		pause.transform.Find("Resume").GetComponent<Button>().onClick.AddListener(mt.TogglePanel);

		GameObject over = Ui("GameOverScreen", canvas);
		gm.GameOverAnim = over.Add<Animator>();
		gm.gameOverScore = Text("Score", over.transform);
		gm.gameOverTempScore = Text("TempScore", over.transform);
		gm.researchPanel = Ui("ResearchPanel", over.transform, 0, 0, false);
		gm.researchPointsEarnedText = Text("ResearchPoints", gm.researchPanel.transform);
		gm.bonusResearchPoints = Text("Bonus", gm.researchPanel.transform);
		Button("Restart", over.transform, ma.ResetGame, "Restart");
		Button("MainMenu", over.transform, () => ma.GoTo("MainMenu"), "Main menu");
		Button("ShareScore", over.transform, over.Add<SocialShare>().ShareScoreToFacebook, "Share score");

		// Prefabs must come before Player, which reads PlayerShot, and before the mode builders,
		// which read enemies, turret and deathStrike.
		Prefabs(mode);
		GameObject player = Player(canvas, hud);
		gm.player = player.transform;
		Camera.main.gameObject.Add<CameraController>(c => c.player = player.transform);

		// Every mode but Endless gets the walls; Benchmark gets neither floor tiles nor an arena
		// floor.
		if (mode != "Endless") Walls();
		if (mode == "Endless") Endless(canvas);
		if (mode == "Areana") Arena(player);
		if (mode == "Benchmark") Benchmark(canvas, player);
	}

	/// <summary>
	/// Filled by Prefabs; Benchmark picks from enemies by index, so its order matters.
	/// </summary>
	static Transform[] enemies;
	/// <summary>
	/// turret feeds Turrets, deathStrike feeds Arena, and PlayerShot is the laser template handed
	/// to PlayerAttack.
	/// </summary>
	static Transform turret, deathStrike, PlayerShot;

	static void Prefabs(string mode)
	{
		Transform laser = Shot("Laser", PlayerShotLayer);
		Transform bullet = Shot("Bullet", EnemyShotLayer);
		// The security bullet gets SecurityProjectile instead of Projectile, with its own particle
		// template.
		Transform security = Shot("SecurityBullet", EnemyShotLayer, false);
		security.gameObject.Add<SecurityProjectile>(s => s.cantFireParts = Particles("CantFireParts", prefabs));
		PlayerShot = laser;

		// The arguments after the shot template are health, damage, speed, fire rate, score and an
		// optional follow distance of 3: Assault has 100 health, 10 damage, speed 2, fire rate 1
		// and 10 points.
		Transform assault = Enemy("Assault", bullet, 100, 10, 2f, 1f, 10);
		// With no shot template, no EnemyAttack is added; the follow distance is 0.
		Transform suicide = Enemy("Suicide", null, 60, 40, 1.5f, 1f, 15, 0f);
		suicide.gameObject.Add<Animator>();
		// lm is a one-bit mask for the player layer: 1 << 8 is 256.
		suicide.gameObject.Add<SuicideDrone>(s => { s.lm = 1 << PlayerLayer; s.detectedSound = Clip("detected"); });
		Transform flamer = Flamer("Flamer");
		Transform corrosive = Flamer("corrosive");
		Transform sec = Enemy("Security", security, 120, 0, 2f, 2f, 20);
		Transform hover = Enemy("Hover", bullet, 150, 12, 2.5f, 0.8f, 25);
		hover.gameObject.Add<CapsuleCollider2D>(c => c.size = new Vector2(0.6f, 1.2f));
		Transform stealth = Enemy("Stealth", bullet, 80, 10, 2f, 1f, 20);
		stealth.gameObject.Add<StealthDrone>(s => s.EnemyVisible = Sprite("StealthVisible"));
		// The mine has speed 0 and a radius 2 trigger circle beside the 0.5 body circle that Enemy
		// adds.
		Transform mine = Enemy("Mine", null, 40, 100, 0f, 1f, 5, 0f);
		mine.gameObject.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 2f; });
		mine.gameObject.Add<AudioSource>(a => a.clip = Clip("beep"));
		mine.gameObject.Add<MineDrone>();
		// The turret template is in neither enemy list; Turrets hands it to each tile's spawner.
		turret = Enemy("Turrent", bullet, 200, 8, 0f, 1.5f, 30);
		Transform forklift = Enemy("Falklift", null, 300, 0, 3f, 1f, 15);
		// Index 0 is assault and index 4 is hover, the two that Benchmark spawns.
		enemies = new[] { assault, suicide, flamer, sec, hover, stealth, corrosive };
		gm.enemies = enemies;
		// Mine and forklift appear only in hardEnemies.
		gm.hardEnemies = new[] { assault, corrosive, mine, forklift };

		string[] kinds = { "Bomb", "Doublexp", "HealthPlus", "HealthPlusTimed", "BoostDamage", "BoostArmor" };
		gm.powerups = new Transform[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			GameObject p = Obj("Powerup" + kinds[i], prefabs);
			p.tag = "Powerup";
			Renderer(p, "powerup" + kinds[i]);
			p.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 0.58f; });
			// A per-iteration copy for the lambda; sprite names are built from it, for example
			// "powerupBomb" and "iconBomb".
			string kind = kinds[i];
			p.Add<Powerup>(u => { u.type = kind; u.assocUIImage = Sprite("icon" + kind); });
			// gm.powerups[i] always matches kinds[i].
			gm.powerups[i] = p.transform;
		}

		GameObject wall = Obj("DeathWall", prefabs);
		// The collider and DeathWall sit on the child Wall, while GameManager gets the parent's
		// transform.
		GameObject w = Obj("Wall", wall.transform);
		Renderer(w, "deathWall");
		w.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(1, 60); });
		w.Add<AudioSource>(a => a.clip = Clip("deathWall", 30f));
		w.Add<DeathWall>(d => { d.speed = 4f; d.damage = 25f; });
		gm.deathWall = wall.transform;

		GameObject strike = Obj("DeathStrike", prefabs);
		Renderer(strike, "target");
		// The strike's trigger circle starts disabled.
		strike.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 2f; c.enabled = false; });
		strike.Add<AudioSource>();
		strike.Add<DeathStrike>(d => { d.explosionPrefab = Particles("Explosion", prefabs); d.clip = Clip("explosion"); });
		deathStrike = strike.transform;
	}

	static Transform Shot(string name, int layer, bool projectile = true)
	{
		GameObject s = Obj(name, prefabs);
		// The layer is set before the physics components are added.
		s.layer = layer;
		Renderer(s, name);
		s.Add<Rigidbody2D>();
		s.Add<CircleCollider2D>(c => c.radius = 0.1f);
		// Shots remove themselves after deathTime 3; when projectile is true the hit particle
		// template is the name plus "Hit", for example "LaserHit".
		s.Add<DestructionManager>(d => d.deathTime = 3f);
		if (projectile) s.Add<Projectile>(p => p.hitParticle = Particles(name + "Hit", prefabs));
		return s.transform;
	}

	static Transform Enemy(string type, Transform shot, float health, float damage, float speed, float fireRate, int score, float follow = 3f)
	{
		// Each enemy's children come in a fixed order: BulletSpawner (0), Arms (1), Part1 to
		// Part3, then gun; Flamer relies on this order.
		GameObject e = Obj(type, prefabs);
		e.tag = "Enemy";
		e.layer = EnemyLayer;
		Renderer(e, type, 2);
		e.Add<Rigidbody2D>();
		e.Add<CircleCollider2D>(c => c.radius = 0.5f);
		e.Add<AudioSource>();
		e.Add<EnemyStats>(s =>
		{
			s.type = type; s.health = health; s.damage = damage; s.speed = speed; s.fireRate = fireRate;
			s.turnSpeed = 5f; s.followDistance = follow; s.range = 8f; s.canMove = true; s.scoreValue = score;
		});
		e.Add<EnemyController>(c =>
		{
			c.sounds = new[] { Clip("enemyShot", 0.3f), Clip("enemyDeath"), Clip("suicideDeath") };
			c.deadSprite = Sprite(type + "Dead");
			c.deathParticles = Particles("EnemyDeath", prefabs);
			c.lm = 1 << PlayerLayer;
		});
		e.Add<EnemyMovement>();
		Transform spawner = Obj("BulletSpawner", e.transform).transform;
		// The muzzle sits at local x -0.8 under the spawner, rotated 90 degrees about z.
		Transform muzzle = Obj("Muzzle", spawner, -0.8f, 0).transform;
		muzzle.localRotation = Quaternion.Euler(0, 0, 90);
		Transform arms = Obj("Arms", e.transform).transform;
		Piece("ArmLeft", arms, 0, 0.4f);
		Piece("ArmRight", arms, 0, -0.4f);
		for (int i = 1; i <= 3; i++) Piece("Part" + i, e.transform);
		Piece("gun", e.transform);
		// EnemyAttack is added only with a shot template, and it uses the BulletSpawner created
		// above.
		if (shot != null) e.Add<EnemyAttack>(a => { a.bulletSpawner = spawner; a.projectilePrefab = shot; });
		return e.transform;
	}

	static Transform Flamer(string type)
	{
		// 130 health, 1 damage and no shot template; Flamer and corrosive share this setup.
		Transform f = Enemy(type, null, 130, 1, 2f, 1f, 20);
		// GetChild(1).GetChild(0) is ArmLeft, the first child of Arms, by the order Enemy sets;
		// the same path is read again for c.part.
		f.GetChild(1).GetChild(0).gameObject.Add<ParticleSystem>();
		foreach (string n in new[] { "_3", "_7 (1)", "_7", "_8", "_2" }) Piece("advanceddroneenemyROCKETEERss" + n, f);
		// A 3 by 1 trigger offset -1.5 along x covers local x from -3 to 0, the side where the
		// muzzle sits.
		f.gameObject.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(3, 1); c.offset = new Vector2(-1.5f, 0); });
		f.gameObject.Add<Flamer>(c =>
		{
			c.lm = 1 << PlayerLayer;
			c.part = f.GetChild(1).GetChild(0).GetComponent<ParticleSystem>();
			c.flamerSounds = new[] { Clip("flameHit"), Clip("flameStart") };
		});
		return f;
	}

	static GameObject Player(Transform canvas, Transform hud)
	{
		GameObject p = Obj("Player");
		p.tag = "Player";
		p.layer = PlayerLayer;
		// Sorting order 3 draws the player over enemies at 2 and tiles at -1.
		Renderer(p, "skin0", 3);
		p.Add<Rigidbody2D>();
		p.Add<CircleCollider2D>(c => c.radius = 0.5f);
		p.Add<AudioSource>();
		p.Add<PlayerStats>(s => { s.health = 100; s.armor = 0; s.moveSpeed = 5; s.damage = 20; s.fireRate = 0.5f; s.canTakeDamage = true; });

		// The spawner is 0.8 ahead on local y and is handed to PlayerAttack below.
		Transform spawner = Obj("BulletSpawner", p.transform, 0, 0.8f).transform;
		Piece("Gun", p.transform);
		Piece("Shield", p.transform, 0, 0, false);
		Transform decor = Obj("Decor", p.transform).transform;
		Piece("Underglow", decor, 0, 0, false);
		Transform stickers = Obj("Stickers", decor).transform;
		for (int i = 0; i < 4; i++) Piece("Sticker" + i, stickers);
		Transform eyes = Obj("Eyes", decor).transform;
		Piece("Backlight", eyes);
		Piece("Glass", eyes);
		decor.gameObject.Add<DecorManager>(d =>
		{
			d.stickers = Sprites("sticker", 3);
			d.strickerColours = new[] { Hex("FF0000"), Hex("00FF00"), Hex("0000FF") };
			d.eyes = Sprites("eyes", 3);
			d.deadEyes = Sprites("deadEyes", 3);
			d.backLight = Sprites("backLight", 3);
			d.backLightDead = Sprites("backLightDead", 3);
		});
		Transform acc = Obj("Accessories", p.transform).transform;
		Transform guns = Obj("Accessory_guns", acc, 0, 0, false).transform;
		// Gun0 is at (-0.6, 0.3), Gun1 at (-0.6, -0.3), Gun2 at (0.6, 0.3) and Gun3 at (0.6,
		// -0.3), each with a Muzzle 0.5 up.
		for (int i = 0; i < 4; i++) Obj("Muzzle", Obj("Gun" + i, guns, i < 2 ? -0.6f : 0.6f, i % 2 == 0 ? 0.3f : -0.3f).transform, 0, 0.5f);
		Transform front = Obj("Accessory_front_guns", acc, 0, 0, false).transform;
		// FrontGun0 is at (-0.3, 0.6) and FrontGun1 at (0.3, 0.6), each with a Muzzle 0.3 further
		// up.
		for (int i = 0; i < 2; i++) Obj("Muzzle", Obj("FrontGun" + i, front, i == 0 ? -0.3f : 0.3f, 0.6f).transform, 0, 0.3f);
		// Every accessory starts inactive; ram and saw sit on the player layer, while the taser
		// keeps the default layer.
		GameObject ram = Obj("Accessory_ram", acc, 0, 0.7f, false);
		ram.layer = PlayerLayer;
		ram.Add<BoxCollider2D>(c => c.size = new Vector2(1, 0.4f));
		ram.Add<AudioSource>();
		ram.Add<PlayerRam>(r => r.hitParts = Particles("RamHit", prefabs));
		GameObject saw = Obj("Accessory_saw", acc, 0, 0.7f, false);
		saw.layer = PlayerLayer;
		saw.Add<CircleCollider2D>(c => c.radius = 0.4f);
		saw.Add<PlayerSaw>(s => { s.sparks = Particles("SawSparks", prefabs); s.aud = new[] { Clip("saw") }; });
		GameObject taser = Obj("Accessory_taser", acc, 0, 0, false);
		taser.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 1.5f; });
		taser.Add<AudioSource>(a => a.clip = Clip("taser"));
		taser.Add<PlayerTaser>();
		acc.gameObject.Add<AccessoryManager>();

		// The perk button starts hidden and is passed to PlayerController below.
		GameObject perk = Button("PerkButton", hud).gameObject;
		perk.SetActive(false);
		perk.Add<PerkInfo>(i =>
		{
			i.decoySprite = Sprite("decoy"); i.shieldSprite = Sprite("shield"); i.slowMotionSprite = Sprite("slowMotion");
			i.upgradedLaserSprite = Sprite("instaKill"); i.refilHealthSprite = Sprite("refilHealth"); i.jammerSprite = Sprite("jammer");
		});
		Slider health = Ui("HealthSlider", hud).Add<Slider>();
		health.fillRect = Ui("Fill", health.transform).GetComponent<RectTransform>();
		// The decoy is a template under Prefabs, tagged "Decoy".
		GameObject decoy = Obj("Decoy", prefabs);
		decoy.tag = "Decoy";
		Renderer(decoy, "decoy");
		decoy.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 1f; });
		p.Add<PlayerController>(c =>
		{
			c.decoyPrefab = decoy.transform;
			c.perkButton = perk.GetComponent<Button>();
			c.healthSlider = health;
			c.sounds = new[] { Clip("playerShot", 0.3f), Clip("playerDeath") };
			c.deathParticles = Particles("PlayerDeath", prefabs);
		});
		p.Add<PlayerMovment>(m =>
		{
			m.moveJoystick = Joystick("MoveJoystick", canvas, 200);
			// Screen.width is read once while building, so the aim stick's x does not follow later
			// size changes.
			m.rotJoystick = Joystick("AimJoystick", canvas, Screen.width - 200);
		});
		p.Add<PlayerAttack>(a => { a.bulletSpawner = spawner; a.projectilePrefab = PlayerShot; });
		p.Add<LookAtCursor>(l => l.offset = 90);
		p.Add<PowerUps>(u =>
		{
			u.sound = Clip("pickup");
			u.particals = Particles("PickupParticles", prefabs);
			u.timerText = Text("PowerupTimer", hud);
			u.powerupImage = Image("PowerupImage", hud, null, false);
		});
		p.Add<SkinManager>(s => { s.skins = Sprites("skin", 4); s.deadSkins = Sprites("deadSkin", 4); });
		return p;
	}

	static VirtualJoystick Joystick(string name, Transform canvas, float x)
	{
		GameObject j = Image(name, canvas, "joystick").gameObject;
		// Setting position, not localPosition, places the stick in world space and overrides the
		// placement from Obj; both sticks sit at y 150.
		j.transform.position = new Vector3(x, 150, 0);
		j.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
		return j.Add<VirtualJoystick>();
	}

	// A floor tile: trigger, Tilling and TileInfo, with enemy spawn slots at child 0 when it has them.
	static GameObject Tile(string name, string type, bool spawns, Transform parent = null, string prevType = null)
	{
		// Without a parent the tile becomes a template under Prefabs.
		GameObject t = Obj(name, parent ?? prefabs);
		t.layer = FloorLayer;
		// Sorting order -1 draws the tile under pieces at the default 0.
		Renderer(t, name, -1);
		t.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(10, 10); });
		t.Add<Tilling>();
		t.Add<TileInfo>(i => { i.type = type; i.prevType = prevType; i.hasSpawnPoints = spawns; });
		if (spawns)
		{
			Transform sp = Obj("Spawner", t.transform).transform;
			Transform slots = Obj("Slots", sp).transform;
			Transform stealthSlots = Obj("StealthSlots", sp).transform;
			// i=0 gives a slot at (2.5, 3) and i=1 at (-2.5, 3); i=2 and i=3 go to StealthSlots at
			// (2.5, -3) and (-2.5, -3).
			for (int i = 0; i < 4; i++) Slot(i < 2 ? slots : stealthSlots, i % 2 == 1 ? -2.5f : 2.5f, i < 2 ? 3f : -3f);
		}
		// Two non-trigger 10 by 1 side colliders at y ±5.5, just outside the trigger's edges at
		// ±5; a tile without spawns has a Side as its first child.
		foreach (float y in new[] { -5.5f, 5.5f }) Obj("Side", t.transform, 0, y).Add<BoxCollider2D>(c => c.size = new Vector2(10, 1));
		return t;
	}

	static Transform Slot(Transform parent, float x, float y)
	{
		Transform s = Obj("Slot", parent, x, y).transform;
		// Patrol points lie 1.5 to either side of the slot.
		Obj("PatrolA", s, -1.5f, 0);
		Obj("PatrolB", s, 1.5f, 0);
		return s;
	}

	static GameObject[] Tiles(string level, int count, Action<Transform> extras = null)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			list[i] = Tile(level + "Tile" + i, level, true);
			// Only the last tile gets the extras: Tiles("office", 2, Laser) gives a plain
			// officeTile0 and an officeTile1 with a LaserWall.
			if (extras != null && i == count - 1) extras(list[i].transform);
		}
		return list;
	}

	static GameObject Transition(string level, string prev)
	{
		// A transition tile has type "transitional", no spawn points, and the other level as
		// prevType.
		GameObject t = Tile(level + "Transition", "transitional", false, null, prev);
		// The sign sits on a Wall child at y 4.5.
		Piece("Sign", Obj("Wall", t.transform, 0, 4.5f).transform).gameObject.Add<TransitionSignage>();
		return t;
	}

	static void Laser(Transform tile)
	{
		GameObject l = Obj("LaserWall", tile, 0, -3f);
		Renderer(l, "laser");
		l.Add<BoxCollider2D>(c => c.size = new Vector2(4, 0.3f));
		l.Add<AudioSource>(a => a.clip = Clip("laser", 3.5f));
		l.Add<LaserWall>();
	}

	static void Trap(Transform tile)
	{
		GameObject t = Obj("Trap", tile, 3f, -3f);
		Renderer(t, "spikes");
		t.Add<BoxCollider2D>(c => c.size = new Vector2(1, 1));
		t.Add<AudioSource>();
		t.Add<Trap>(s => { s.damage = 10f; s.sparks = Particles("Sparks", prefabs); s.aud = new[] { Clip("spark0"), Clip("spark1") }; });
	}

	static void Decor(Transform tile)
	{
		GameObject plant = Obj("Plant", tile, -3.5f, 3.5f);
		Renderer(plant, "plant", 5);
		plant.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 1f; });
		plant.Add<ChangeOpacity>();
		GameObject blocks = Obj("Blocks", tile, 3.5f, 3.5f);
		// Both block pieces start inactive and become BlockSpawner's list.
		blocks.Add<BlockSpawner>(b => b.blocks = new[] { Piece("BlockA", blocks.transform, 0, 0, false).gameObject, Piece("BlockB", blocks.transform, 0.5f, 0, false).gameObject });
		Piece("Fan", tile, 0, 4f).gameObject.Add<Rotate>(r => r.rotSpeed = 2f);
	}

	static void Turrets(Transform tile)
	{
		Transform[] bases = { Obj("TurretBase", tile, -4f, -4f).transform, Obj("TurretBase", tile, 4f, -4f).transform };
		// Reads turret and gm, so Prefabs must already have run.
		tile.gameObject.Add<turrentSpawner>(s => { s.turrentObject = turret.gameObject; s.turrentBase = bases; s.gm = gm; });
	}

	static void Endless(Transform canvas)
	{
		GameObject tiles = Obj("Tiles");
		GameObject blocked = Obj("BlockedTiles");
		// The blocked tile template holds floor and edge pieces and gets blockedColour's per-level
		// colours.
		GameObject blockedTile = Obj("BlockedTile", prefabs);
		Piece("Floor", blockedTile.transform);
		Piece("Edge", blockedTile.transform);
		blockedTile.Add<blockedColour>(b =>
		{
			b.officeFloorColour = Hex("9E9E9E"); b.hardFloorColour = Hex("5B2C2C"); b.warehouseFloorColour = Hex("8D6E63");
			b.labFloorColour = Hex("B2EBF2"); b.prehardFloorColour = Hex("455A64"); b.executiveFloorColour = Hex("D7CCC8");
			b.factoryFloorColour = Hex("795548"); b.garbageFloorColour = Hex("556B2F");
		});
		// FirstTile is the only tile placed under the active Tiles root; every other tile is a
		// template under Prefabs.
		GameObject first = Tile("FirstTile", "office", false, tiles.transform);
		first.Add<FirstLevel>();
		Ui("StartArrows", canvas).Add<StartArrows>();

		Camera.main.gameObject.Add<TileMaker>(t =>
		{
			t.gm = gm;
			t.blockedTilePrefab = blockedTile;
			t.blockedTilesParent = blocked;
			t.activeTilesParent = tiles;
			t.tilesList = Tiles("office", 2, Laser);
			t.officeTilesTwo = Tiles("newOffice", 1, Decor);
			t.warehouseTilesList = Tiles("warehouse", 1, Trap);
			t.hardTilesList = Tiles("hard", 1, Laser);
			t.LabTilesList = Tiles("lab", 1, Decor);
			t.prehardTilesList = Tiles("prehard", 1, Turrets);
			t.executiveTilesList = Tiles("executive", 1, Decor);
			t.factoryTilesList = Tiles("factory", 1, Trap);
			t.garbageTileList = Tiles("garbage", 1);
			t.controlRoomTileList = Tiles("controlRoom", 1, Turrets);
			// Each transition's name carries its own level and prevType the other, for example
			// hardTransition with prevType "prehard".
			t.hardTransitionTile = Transition("hard", "prehard");
			t.hard2TransitionTile = Transition("hard2", "controlRoom");
			t.warehouseTransitionTile = Transition("warehouse", "executive");
			t.officeTransitionTile = Transition("newOffice", "warehouse");
			t.LabTransitionTile = Transition("lab", "factoryOffice");
			t.prehardTransitionTile = Transition("prehard", "lab");
			t.executiveTransitionTile = Transition("executive", "office");
			t.factoryTransitionTile = Transition("factory", "garbage");
			t.factoryNOTransitionTile = Transition("factoryOffice", "factory");
			t.garbageTransitionTile = Transition("garbage", "newOffice");
			t.controlRoomTransitionTile = Transition("controlRoom", "hard");
		});

		Transform tut = Ui("Tutorial", canvas).transform;
		string[] headers = { "Move", "Aim", "Survive" };
		Tutorial tutorial = tut.gameObject.Add<Tutorial>(t =>
		{
			t.tutHeader = headers;
			t.tutText = new[] { "Drag the left stick to move.", "Drag the right stick to aim; your drone fires by itself.", "Outrun the wall and destroy the drones. Choose your difficulty." };
			t.tutImage = new GameObject[3];
			// Three slides, hidden at first, with sprites tutorial0 to tutorial2; headers, texts
			// and slides line up by index.
			for (int i = 0; i < 3; i++) t.tutImage[i] = Image("Slide" + i, tut, "tutorial" + i, false).gameObject;
			t.header = Text("Header", tut);
			t.tutTextBox = Text("Body", tut);
			t.difText = Text("DifficultyText", tut, "Difficulty", false);
			t.dif = Ui("Difficulty", tut, 0, 0, false).Add<Dropdown>();
		});
		// Next is wired after Add because NextSlide belongs to the created Tutorial.
		tutorial.nextButton = Button("Next", tut, tutorial.NextSlide, "Next");
	}

	// The bounds of the arena and benchmark floors.
	static void Walls()
	{
		Transform walls = Obj("Walls").transform;
		// i=0 gives (0, -25) and i=1 (0, 25), both 54 by 4; i=2 gives (-25, 0) and i=3 (25, 0),
		// both 4 by 54. The lambda runs inside Add, so it sees the current i; inner faces lie at
		// ±23 and the 54 length covers the corners.
		for (int i = 0; i < 4; i++)
			Obj("Wall", walls, i < 2 ? 0 : (i == 2 ? -25f : 25f), i < 2 ? (i == 0 ? -25f : 25f) : 0)
				.Add<BoxCollider2D>(c => c.size = i < 2 ? new Vector2(54, 4) : new Vector2(4, 54));
	}

	static void Arena(GameObject player)
	{
		Renderer(Obj("Arena"), "arenaFloor", -1);
		Transform points = Obj("SpawnPoints").transform;
		for (int i = 0; i < 6; i++)
		{
			// Six slots every 60 degrees on radius 12: i=1 gives (6, about 10.39).
			float a = i * Mathf.Deg2Rad * 60;
			Slot(points, 12 * (float)Math.Cos(a), 12 * (float)Math.Sin(a));
		}
		AreanaSpawner asp = Obj("AreanaSpawner").Add<AreanaSpawner>(s => { s.gm = gm; s.spawnPointParent = points.gameObject; s.deathStrike = deathStrike.gameObject; });
		// Two side spawners at x ±18, each with a Holder child, both pointing at the AreanaSpawner
		// and the player.
		foreach (float x in new[] { -18f, 18f })
		{
			GameObject side = Obj("SideSpawner", null, x, 0);
			Obj("Holder", side.transform);
			side.Add<SupSpawner>(s => { s.asp = asp; s.player = player; });
		}
	}

	static void Benchmark(Transform canvas, GameObject player)
	{
		GameObject end = Ui("EndMenu", canvas, 0, 0, false);
		// MenuScripts sits on the hidden end menu; its ReloadBenchmark is bound to Run again
		// below.
		MenuScripts ms = end.Add<MenuScripts>();
		Obj("BenchmarkManager").Add<BenchmarkManager>(b =>
		{
			b.timeEclapsed = Text("TimeElapsed", canvas);
			b.avgFPS = Text("AvgFPS", canvas);
			b.finalAVGText = Text("FinalAvg", end.transform);
			b.finalHighText = Text("FinalHigh", end.transform);
			b.finalLowText = Text("FinalLow", end.transform);
			b.finalTimeText = Text("FinalTime", end.transform);
			b.currentQuality = Text("Quality", end.transform);
			b.res = Text("Resolution", end.transform);
			b.Player = player;
			b.endMenu = end;
		});
		Button("Reload", end.transform, ms.ReloadBenchmark, "Run again");
		Text("FPSText", canvas).gameObject.Add<FPSCounter>();
		Transform spawners = Obj("Spawners").transform;
		for (int i = 0; i < 8; i++)
		{
			// Eight chase points every 45 degrees on radius 14; SpawnTime is 2 + 5i, giving 2, 7,
			// up to 37. Even i spawn enemies[0] (assault) and odd i spawn enemies[4] (hover); the
			// lambda runs inside Add, so it reads the current i.
			float a = i * Mathf.Deg2Rad * 45;
			int time = 2 + i * 5;
			Obj("ChasePoint", spawners, 14 * (float)Math.Cos(a), 14 * (float)Math.Sin(a))
				.Add<BenchmarkSpawner>(s => { s.SpawnTime = time; s.EnemyToSpawn = enemies[i % 2 == 0 ? 0 : 4].gameObject; });
		}
	}
}
