/*
 * Drives the Workshop scene through UI clicks to check research spending and selection. Each test
 * seeds PlayerPrefs, loads the scene, opens a tab, clicks card buttons, then asserts on labels,
 * colours and the saved prefs. Prefs are written before Load, so the scene picks up the seeded
 * balances and levels when it opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorkshopJobs : Play
{
	/// <summary>
	/// Seeds the research balance that the Workshop shows and spends from.
	/// </summary>
	static void Points(int points) { PlayerPrefs.SetInt("researchPoints", points); }
	static void Tab(string window)
	{
		// Tab buttons live under Canvas/Tabs, and each window opens as a Canvas child with the
		// same name.
		Do("click Canvas/Tabs/" + window);
		// Advances one short frame so the new window exists before the caller inspects it.
		Engine.Frame(0.02f);
	}
	/// <summary>
	/// Reads the text of a card's button label, which shows the card's cost or selection state.
	/// </summary>
	static string Label(string card) { return Text("Canvas/" + card + "/Button/Label"); }

	[Fact]
	public void ShellSwitchesWindowsAndGoesHome()
	{
		Points(30);
		PlayerPrefs.SetInt("sfx", 1);
		Load("Workshop");
		Assert.Equal("30", Text("Canvas/ResearchPointsText"));
		Assert.NotNull(Obj("Canvas/Spinner"));
		// 2.1 seconds of frames is long enough for the loading spinner to be removed.
		Frames(2.1f);
		Assert.Null(Obj("Canvas/Spinner"));
		Assert.Equal(3, Obj("Canvas/Home/IconPreview").transform.childCount);
		Assert.Equal(new Vector2(10, 100), Find<RectTransform>("Canvas/Home/ScrollBar").sizeDelta);

		Tab("Perks");
		Assert.True(Find<AudioSource>("Canvas/Tabs/Perks").isPlaying);
		Assert.Null(Obj("Canvas/Home"));
		Assert.Equal("back", Find<Image>("Canvas/HomeButton").sprite.name);
		Do("click Canvas/Perks/doubleHealth/Button");
		Assert.NotNull(Obj("Canvas/MessageBox"));
		// With only 30 points, clicking doubleHealth shows a message box and spends nothing.
		Assert.Equal(30, PlayerPrefs.GetInt("researchPoints"));
		Do("click Canvas/MessageBox/Close");
		Assert.Null(Obj("Canvas/MessageBox"));

		Do("click Canvas/HomeButton");
		Assert.NotNull(Obj("Canvas/Home"));
		Assert.Equal("Workshop", SceneManager.GetActiveScene().name);
		// A second click on HomeButton, made while Home is already open, leaves for MainMenu, and
		// 0.05 seconds of frames lets that scene become active.
		Do("click Canvas/HomeButton");
		Frames(0.05f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelledUpgradeCostsRiseAndCapAtTen()
	{
		Points(100);
		PlayerPrefs.SetInt("luck", 4);
		Load("Workshop");
		Tab("Upgrades");
		Assert.Equal("Upgrade cost: 20", Label("Upgrades/fireRate"));
		Assert.Equal("Upgrade cost: 80", Label("Upgrades/luck"));
		// Luck goes from level 4 to 5 for 80 points: 100 - 80 = 20, and the next level then costs
		// 200.
		Do("click Canvas/Upgrades/luck/Button");
		Assert.Equal(5, PlayerPrefs.GetInt("luck"));
		Assert.Equal(20, PlayerPrefs.GetInt("researchPoints"));
		Assert.Equal("Upgrade cost: 200", Label("Upgrades/luck"));
		// At level 5, segment Level4 is white and Level5 is still gray.
		Assert.Equal(Color.white, Find<Image>("Canvas/Upgrades/luck/LevelBar/Level4").color);
		Assert.Equal(Color.gray, Find<Image>("Canvas/Upgrades/luck/LevelBar/Level5").color);

		// These prefs are changed before the reload, so the scene reads level 9 and the new
		// balance when it opens.
		PlayerPrefs.SetInt("fireRate", 9);
		Points(1000);
		Load("Workshop");
		Tab("Upgrades");
		// Going from 9 to 10 reaches the cap, so the label changes and the button is disabled.
		Do("click Canvas/Upgrades/fireRate/Button");
		Assert.Equal(10, PlayerPrefs.GetInt("fireRate"));
		Assert.Equal("Fully upgraded", Label("Upgrades/fireRate"));
		Assert.False(Find<Button>("Canvas/Upgrades/fireRate/Button").interactable);
	}

	[Fact]
	public void AbilitiesAreResearchedThenSelected()
	{
		Points(1200);
		Load("Workshop");
		Tab("Abilities");
		Assert.Equal("Research cost: 500", Label("Abilities/shield"));
		Do("click Canvas/Abilities/shield/Button");
		Do("click Canvas/Abilities/jammer/Button");
		// Both abilities cost 500: 1200 - 500 - 500 = 200. Researching jammer last makes it the
		// active ability.
		Assert.Equal(200, PlayerPrefs.GetInt("researchPoints"));
		Assert.Equal("jammer", PlayerPrefs.GetString("activeAbility"));
		Assert.Equal("Select ability", Label("Abilities/shield"));
		// Selecting an ability that is already researched changes activeAbility without spending
		// points.
		Do("click Canvas/Abilities/shield/Button");
		Assert.Equal("shield", PlayerPrefs.GetString("activeAbility"));
		Assert.Equal("Ability active", Label("Abilities/shield"));
		Assert.Equal(200, PlayerPrefs.GetInt("researchPoints"));
	}

	[Fact]
	public void PerksAreResearchedThenSelected()
	{
		Points(700);
		Load("Workshop");
		Tab("Perks");
		Do("click Canvas/Perks/secondWind/Button");
		Do("click Canvas/Perks/zombieMode/Button");
		Assert.Equal("zombieMode", PlayerPrefs.GetString("activePerk"));
		Assert.Equal("perk active", Label("Perks/zombieMode"));
		Do("click Canvas/Perks/secondWind/Button");
		Assert.Equal("secondWind", PlayerPrefs.GetString("activePerk"));
		// The two perks together cost 600 (700 - 600 = 100), and switching back to secondWind is
		// free.
		Assert.Equal(100, PlayerPrefs.GetInt("researchPoints"));
	}

	[Fact]
	public void LooksAreResearchedAndSelected()
	{
		Load("MainMenu");
		Points(2000);
		Load("Workshop");
		Tab("Paint");
		Assert.Equal("Paint Active", Label("Paint/Paint0"));
		Do("click Canvas/Paint/Paint2/Button");
		Assert.Equal(2, PlayerPrefs.GetInt("playerSkin"));
		Assert.Equal("Select Paint", Label("Paint/Paint0"));
		Do("click Canvas/Paint/Paint0/Button");
		Assert.Equal(0, PlayerPrefs.GetInt("playerSkin"));
		Tab("Eyes");
		Do("click Canvas/Eyes/Eyes1/Button");
		Assert.Equal(1, PlayerPrefs.GetInt("GlassColour"));
		Assert.Equal("Select Color", Label("Eyes/Eyes0"));
		Do("click Canvas/Eyes/Eyes0/Button");
		Assert.Equal(0, PlayerPrefs.GetInt("GlassColour"));
		Tab("Stickers");
		Assert.Equal("Sticker Active", Label("Stickers/Sticker200"));
		Do("click Canvas/Stickers/Sticker1/Button");
		Assert.Equal(1, PlayerPrefs.GetInt("activeSticker"));
		Tab("StickerColours");
		Do("click Canvas/StickerColours/StickerColour2/Button");
		Assert.Equal(2, PlayerPrefs.GetInt("activeStickerColour"));
		Assert.Equal("FF6400FF".hexToColor(), Find<Image>("Canvas/StickerColours/StickerColour2").color);
		Tab("UnderGlow");
		Assert.Equal("Glow Active", Label("UnderGlow/NoGlow"));
		Do("click Canvas/UnderGlow/GlowFF0000FF/Button");
		Assert.Equal("FF0000FF", PlayerPrefs.GetString("underGlow"));
		Do("click Canvas/UnderGlow/GlowGradient/Button");
		// The gradient glow is stored as three colour strings joined by dashes.
		Assert.Equal("FF0000FF-00FF00FF-0000FFFF", PlayerPrefs.GetString("underGlow"));
		Tab("Accessories");
		Do("click Canvas/Accessories/Accessory_ram/Button");
		Assert.Equal("ram", PlayerPrefs.GetString("activeAccessory"));
		// Only the paid looks are deducted here, leaving 350. Reselecting a look that is already
		// owned costs nothing.
		Assert.Equal(2000 - 200 - 150 - 100 - 50 - 250 - 500 - 400, PlayerPrefs.GetInt("researchPoints"));
	}
}
