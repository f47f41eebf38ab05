/*
 * Builds the menu scenes in code. Each builder first calls Basics for the shared camera, manager
 * and canvas, then hangs buttons, windows and components under the returned canvas and wires
 * clicks to MenuActions, Workshop or other scene components. Register maps scene names to these
 * builders and, for the play scenes, to PlayScenes.Play with a mode. Several components take
 * references to objects created just before them, so the order of calls inside each builder
 * matters.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

/// <summary>The menu scenes: MainMenu, Workshop and AreanaPicker, built from the project's scripts.</summary>
public static class MenuScenes
{
	/// <summary>What every scene holds: the version flags (free, non-debug), the camera, the menu actions and the loading screen.</summary>
	public static MenuActions Basics(out Transform canvas, string managerTag = "Untagged")
	{
		// The camera is tagged MainCamera so Camera.main finds it, and it sits at z -10, in front
		// of the z 0 plane where Obj places everything.
		Obj("VersionManager").Add<VersionManager>();
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.Add<Camera>();
		GameObject gm = Obj("GameManager");
		// Menu scenes keep "Untagged"; PlayScenes.Play passes "GameController".
		gm.tag = managerTag;
		MenuActions ma = gm.Add<MenuActions>();
		gm.Add<HardButtonsManager>();
		// The canvas is a root UI object handed back through the out parameter; the loading
		// screen's Animator is made its child and given to MenuActions.
		canvas = Ui("Canvas", null).transform;
		ma.LoadAnim = Ui("LoadingScreen", canvas).Add<Animator>();
		return ma;
	}

	/// <summary>
	/// The root starts inactive, so every template parented under it is inactive in the hierarchy.
	/// </summary>
	public static Transform Prefabs() { return Obj("Prefabs", null, 0, 0, false).transform; }

	static void Notification(Transform parent, string name, AdReward reward)
	{
		// The window starts hidden; its Close button calls HideMessageBox on the HideMessageWindow
		// of this same window.
		GameObject window = Ui(name, parent, 0, 0, false);
		Text("Header", window.transform);
		Text("Message", window.transform);
		HideMessageWindow hide = window.Add<HideMessageWindow>();
		Button("Close", window.transform, hide.HideMessageBox, "Close");
		// Only a given reward learns which window it uses; MainMenu passes one.
		if (reward != null) reward.notificationWindow = window;
	}

	/// <summary>
	/// Gives the button's object its own AudioSource and a ClickSFX whose clip is "click" with
	/// length 0.2; only buttons passed through here get them.
	/// </summary>
	static void Click(Button b) { b.gameObject.Add<AudioSource>(); b.gameObject.Add<ClickSFX>(c => c.clip = Clip("click", 0.2f)); }

	static void Ads(Transform parent)
	{
		Ui("AdBanner", parent).Add<AdComponent>();
		Ui("SpaceFiller", parent).Add<AdComponent>();
	}

	public static void Stat(Transform parent, string name, string label)
	{
		GameObject row = Ui(name, parent);
		// The object name doubles as the statistic key, for example "statsTotalKills"; Label, Icon
		// and Value children follow.
		row.Add<PlayerStatistics>(p => p.statisticName = name);
		Text("Label", row.transform, label);
		Image("Icon", row.transform);
		Text("Value", row.transform);
	}

	public static void MainMenu()
	{
		Transform canvas;
		MenuActions ma = Basics(out canvas);
		// This single ResearchPointsDisplay is also handed to MainMenuScripts below.
		ResearchPointsDisplay rpd = Text("ResearchPointsText", canvas).gameObject.Add<ResearchPointsDisplay>();
		GameObject scriptsObj = Obj("MainMenuScripts");
		MainMenuScripts scripts = scriptsObj.Add<MainMenuScripts>(s => s.rpd = rpd);
		Notification(canvas, "NotificationWindow", scriptsObj.Add<AdReward>());
		scriptsObj.Add<RatingDialog>();
		GameObject theme = Obj("TitleTheme");
		theme.Add<AudioSource>();
		theme.Add<TitleTheme>(t => t.tiltle = Clip("TitleTheme", 120f));

		// The four navigation buttons get click sounds; Quick play, Quit and the store link button
		// below do not.
		Click(Button("Play", canvas, () => ma.GoTo("Game"), "Play"));
		Click(Button("Areana", canvas, () => ma.GoTo("Areana"), "Areana"));
		Click(Button("Workshop", canvas, () => ma.GoTo("Workshop"), "Workshop"));
		Click(Button("Benchmark", canvas, () => ma.GoTo("Benchmark"), "Benchmark"));
		Button("QuickPlay", canvas, () => ma.QuickLoad("Game"), "Quick play");
		Button("Quit", canvas, ma.QuitWarning, "Quit");
		Button("CopyUrl", canvas, ma.CopyStoreUrl, "Copy store link");
		// Besides its click listener, this button also carries an AdComponent.
		Button("GoToPaid", canvas, scripts.GoToPaid, "Get the full version").gameObject.Add<AdComponent>();
		Ads(canvas);
		Image("PaidBadge", canvas, "PaidBadge").gameObject.Add<PaidOnly>();

		GameObject fps = Text("FPSText", canvas).gameObject;
		fps.Add<FPSCounter>();
		GameObject settings = Ui("Settings", canvas);
		SettingsManager sm = settings.Add<SettingsManager>();
		sm.musicVol = Ui("MusicVolume", settings.transform).Add<Slider>();
		// The slider's fill rect is a child of the slider itself.
		sm.musicVol.fillRect = Ui("Fill", sm.musicVol.transform).GetComponent<RectTransform>();
		sm.musicToggle = Toggle("MusicToggle", settings.transform);
		sm.sfxToggle = Toggle("SfxToggle", settings.transform);
		sm.fpsToggle = Toggle("FpsToggle", settings.transform);
		sm.qualityDD = Ui("Quality", settings.transform).Add<Dropdown>();
		sm.settingsButton = Button("SettingsButton", canvas, null, "Settings");
		sm.FPSCounter = fps;
		Button("Close", settings.transform, () => settings.SetActive(false), "Close");
		// The chained assignment stores volOn both in VolManager and as the button's shown sprite,
		// so the button starts with volOn; volOff is only stored.
		Button("Mute", canvas).gameObject.Add<VolManager>(v => { v.volOn = v.GetComponent<Image>().sprite = Sprite("volOn"); v.volOff = Sprite("volOff"); });

		Button share = Button("Share", canvas, null, "Share");
		GameObject panel = Ui("SharePanel", canvas);
		// Sharing is given the Share button, which has no click listener of its own here.
		panel.Add<Sharing>(s => s.shareButton = share);
		Button("Facebook", panel.transform, panel.Add<SocialShare>().ShareToFacebook, "Share on Facebook");
		Button("Close", panel.transform, () => panel.SetActive(false), "Close");

		Transform stats = Ui("Statistics", canvas).transform;
		Stat(stats, "statsTotalKills", "Total kills");
		Stat(stats, "statsTotalTimeAlive", "Total time alive");
		Stat(stats, "statsTotalDistance", "Total distance");
		Stat(stats, "statsHighestDistance", "Longest distance");
		Stat(stats, "statsHighestTimeAliveEndless", "Longest endless game");
		Stat(stats, "mostEnemiesKilledEndless", "Most kills in endless");
		Stat(stats, "statsHighestTimeAliveAreana", "Longest arena game");
		Stat(stats, "mostEnemiesKilledAreana", "Most kills in arena");
		Stat(stats, "hiScoreEndless", "Endless high score");

		// The debug panel starts hidden and is reached only through DebugManager's reference; its
		// two buttons call that manager's methods.
		GameObject debugPanel = Ui("DebugPanel", canvas, 0, 0, false);
		DebugManager dm = Obj("DebugManager").Add<DebugManager>(d => d.debugPanel = debugPanel);
		Button("GivePoints", debugPanel.transform, dm.GivePoints, "Give points");
		Button("DeleteKeys", debugPanel.transform, dm.DeleteKeys, "Delete saved data");

		MenuDrone(canvas);
	}

	static void MenuDrone(Transform canvas)
	{
		Transform d = Ui("MenuDrone", canvas).transform;
		d.gameObject.Add<MainMenuDrone>(m =>
		{
			// Four drone and four gun sprites, then three each of stickers, eyes and backlights,
			// plus three sticker colours.
			m.drones = Sprites("drone", 4);
			m.droneGuns = Sprites("droneGun", 4);
			m.stickers = Sprites("sticker", 3);
			m.eyes = Sprites("eyes", 3);
			m.backLight = Sprites("backLight", 3);
			m.stickerColours = new[] { Hex("FF0000"), Hex("00FF00"), Hex("0000FF") };
		});
		Image("Underglow", d, null, false);
		Image("Gun", d);
		Image("Body", d);
		Transform glass = Ui("Glass", d).transform;
		Image("Backlight", glass);
		Image("Eyes", glass);
		Transform att = Ui("attachments", d).transform;
		// Each attachment image starts hidden, with the sprite "accessory_" plus its name, for
		// example "accessory_ram".
		foreach (string a in new[] { "guns", "front_guns", "ram", "saw", "taser" }) Image(a, att, "accessory_" + a, false);
		Transform stickers = Ui("Stickers", d).transform;
		for (int i = 0; i < 4; i++) Image("Sticker" + i, stickers);
	}

	// A shop card: a title (with a swatch image), optional middle parts, and the button (label, icon) last.
	static GameObject Card(Transform window, string name, string colour = null)
	{
		GameObject card = Image(name, window).gameObject;
		Image title = Image("Title", card.transform);
		// The title carries both the swatch image and a text holding the card's name; a colour,
		// when given, tints it.
		title.gameObject.Add<Text>(t => t.text = name);
		if (colour != null) title.color = Hex(colour);
		return card;
	}

	static void CardButton(GameObject card)
	{
		// Button names its image after itself, so this button's sprite is "Button"; its label and
		// icon start empty.
		Button b = Button("Button", card.transform);
		Text("Label", b.transform);
		Image("Icon", b.transform);
	}

	static T Shop<T>(Transform window, string name, int cost, Action<T> set, string colour = null) where T : MonoBehaviour, new()
	{
		// The set callback runs inside Add, before the reflection loop below.
		GameObject card = Card(window, name, colour);
		CardButton(card);
		T c = card.Add<T>(set);
		foreach (var f in new[] { "cost", "ownedSprite", "selectedSprite" })
		{
			// GetField finds only public fields, and a name T lacks is skipped. "cost" gets the
			// boxed int, and the two sprite fields get the shared sprites literally named
			// "ownedSprite" and "selectedSprite", so every card uses the same pair. These values
			// overwrite anything set gave those fields.
			var field = typeof(T).GetField(f);
			if (field != null) field.SetValue(c, f == "cost" ? (object)cost : Sprite(f));
		}
		return c;
	}

	public static void Workshop()
	{
		Transform canvas;
		MenuActions ma = Basics(out canvas);
		ResearchPointsDisplay rpd = Text("ResearchPointsText", canvas).gameObject.Add<ResearchPointsDisplay>();
		GameObject box = Ui("MessageBox", canvas, 0, 0, false);
		Text("Message", box.transform, "You don't have enough research points.");
		HideMessageWindow hide = box.Add<HideMessageWindow>();
		Button("Close", box.transform, hide.HideMessageBox, "Close");

		string[] names = { "Home", "Upgrades", "Abilities", "Perks", "Paint", "Eyes", "Stickers", "StickerColours", "UnderGlow", "Accessories" };
		GameObject[] windows = new GameObject[names.Length];
		// Ten windows, one per name; only Home at index 0 starts active, and a window's index in
		// names is the index passed to SwitchWindow.
		for (int i = 0; i < names.Length; i++) windows[i] = Ui(names[i], canvas, 0, 0, i == 0);
		Workshop ws = Obj("Workshop").Add<Workshop>(w =>
		{
			w.resarchPointsText = rpd;
			w.UrlBar = Text("UrlBar", canvas, "workshop://home");
			w.fakeLoadSpinner = Image("Spinner", canvas, "spinner", false);
			w.homeImages = new[] { Sprite("home"), Sprite("back") };
			w.windows = windows;
			w.homeContent = Ui("Content", windows[0].transform);
		});
		// The home button is assigned after Add because its listener is a method of the created
		// Workshop instance.
		ws.homeBtn = Button("HomeButton", canvas, ws.HandleHomeButton);
		Transform tabs = Ui("Tabs", canvas).transform;
		for (int i = 1; i < names.Length; i++)
		{
			// A per-iteration copy; capturing i itself would leave every tab's lambda with its
			// final value, 10.
			int index = i;
			Click(Button(names[i], tabs, () => ws.SwitchWindow(index), names[i]));
		}
		Transform home = windows[0].transform;
		Ui("IconPreview", home).Add<IconPreview>(p => p.icons = Sprites("icon", 3));
		Ui("ScrollBar", home).Add<ScrollBars>();
		Ads(home);

		foreach (string u in new[] { "startingHealth", "deployTime", "movementSpeed", "fireRate", "luck", "powerupRadius", "armourStrength", "laserDamage" })
		{
			GameObject card = Card(windows[1].transform, u);
			Transform bar = Ui("LevelBar", card.transform).transform;
			// Ten level segments per upgrade, all starting gray.
			for (int i = 0; i < 10; i++) Image("Level" + i, bar).color = Color.gray;
			CardButton(card);
			// Every upgrade card starts from baseUpgradeCost 10.
			card.Add<UpgradesLevelDisplay>(c => { c.upgradeName = u; c.baseUpgradeCost = 10; });
		}
		// Abilities go to window 2 at cost 500, perks to window 3 at cost 300; a foreach variable
		// is fresh in each iteration, so each lambda keeps its own name.
		foreach (string a in new[] { "decoy", "shield", "slowMotion", "instaKill", "refilHealth", "jammer" })
			Shop<AbillitiesUpgrade>(windows[2].transform, a, 500, c => c.abillityName = a);
		foreach (string p in new[] { "doublePointsDay", "doubleHealth", "doubleDamage", "selfDestruct", "secondWind", "zombieMode" })
			Shop<PerksUpgrade>(windows[3].transform, p, 300, c => c.perkName = p);
		for (int i = 0; i < 4; i++)
		{
			int n = i;
			Shop<Paint>(windows[4].transform, "Paint" + i, 200, c => c.paint = n);
		}
		for (int i = 0; i < 3; i++)
		{
			int n = i;
			Shop<EyeColor>(windows[5].transform, "Eyes" + i, 150, c => c.color = n);
		}
		// The card names come from the values, giving Sticker200, Sticker0, Sticker1 and Sticker2,
		// each with its value as sticker.
		foreach (int s in new[] { 200, 0, 1, 2 })
			Shop<StickerShop>(windows[6].transform, "Sticker" + s, 100, c => c.sticker = s);
		for (int i = 0; i < 3; i++)
		{
			int n = i;
			Shop<StickerColour>(windows[7].transform, "StickerColour" + i, 50, c => c.stickerColour = n);
		}
		// A free NoGlow card with getColor 0 comes first; the three 250 cards below have no set
		// callback and differ only in the tint passed as colour.
		Shop<UnderGlow>(windows[8].transform, "NoGlow", 0, c => c.getColor = 0);
		foreach (string hex in new[] { "FF0000FF", "00FF00FF", "0000FFFF" })
			Shop<UnderGlow>(windows[8].transform, "Glow" + hex, 250, null, hex);
		// The 500 gradient card joins the same three colour strings with dashes in gradcol.
		Shop<UnderGlow>(windows[8].transform, "GlowGradient", 500, c => { c.rbg = true; c.gradcol = "FF0000FF-00FF00FF-0000FFFF"; });
		foreach (string a in new[] { "none", "guns", "front_guns", "ram", "saw", "taser" })
			Shop<Accessories>(windows[9].transform, "Accessory_" + a, 400, c => c.accesoryName = a);
	}

	/// <summary>
	/// Used both for the picker's buttons and as scene keys in Register.
	/// </summary>
	static readonly string[] Arenas = { "AreanaOne", "AreanaTwo", "AreanaThree", "AreanaFour", "AreanaFive", "AreanaDoom", "LabAreana", "ExecutiveAreana" };

	public static void AreanaPicker()
	{
		Transform canvas;
		MenuActions ma = Basics(out canvas);
		foreach (string arena in Arenas)
		{
			string name = arena;
			Button b = Button(name, canvas, () => ma.GoTo(name), name);
			// The high score row sits under its button with the key "hiScore" plus the arena name,
			// for example "hiScoreAreanaOne".
			Stat(b.transform, "hiScore" + name, "High score");
		}
		Button("MainMenu", canvas, () => ma.GoTo("MainMenu"), "Main menu");
	}

	public static void Register()
	{
		// Each entry maps a scene name to the delegate that builds it.
		SceneManager.builders["MainMenu"] = MainMenu;
		SceneManager.builders["Workshop"] = Workshop;
		SceneManager.builders["AreanaPicker"] = AreanaPicker;
		SceneManager.builders["Game"] = () => PlayScenes.Play("Endless");
		// Every arena name builds the same "Areana" layout; the arenas differ only in their key.
		foreach (string arena in Arenas) SceneManager.builders[arena] = () => PlayScenes.Play("Areana");
		SceneManager.builders["Benchmark"] = () => PlayScenes.Play("Benchmark");
	}
}
