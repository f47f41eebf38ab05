/*
 * Drives the main menu, workshop and game scenes through Play's helpers and checks what they show:
 * daily credits, the rating prompt, scene buttons, the back key, settings, music, the menu drone's
 * looks, free and paid parts, sharing and statistics. Each test writes any saved values it needs
 * into PlayerPrefs before loading, because the Play constructor clears them all. Calls out to
 * platform plugins are checked by matching the lines they print against the captured console
 * output. Waiting is done with Frames, which steps the engine in fixed time slices.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuJobs : Play
{
	[Fact]
	public void DailyCreditsOnFirstLaunchAndAfterADay()
	{
		// With no saved date, the first load grants 100 points and shows the welcome notification.
		// A second load on the same day shows nothing and leaves the total at 100.
		Load("MainMenu");
		Assert.Equal("Welcome!", Text("Canvas/NotificationWindow/Header"));
		Assert.Equal("100", Text("Canvas/ResearchPointsText"));
		Do("click Canvas/NotificationWindow/Close");
		Assert.Null(Obj("Canvas/NotificationWindow"));
		Load("MainMenu");
		Assert.Null(Obj("Canvas/NotificationWindow"));
		Assert.Equal(100, PlayerPrefs.GetInt("researchPoints"));

		// Moving the saved date back one day makes the next load count as a new day, so the header
		// changes and the total goes from 100 to 200.
		PlayerPrefs.SetString("lastDate", DateTime.Now.AddDays(-1).ToString());
		Load("MainMenu");
		Assert.Equal("Daily streaks", Text("Canvas/NotificationWindow/Header"));
		Assert.Equal(200, PlayerPrefs.GetInt("researchPoints"));
	}

	[Fact]
	public void RatingPromptOnTwentiethVisitAndItsAnswers()
	{
		// The visit count starts at 18 against a threshold of 20. The first load reaches 19 and
		// prints no prompt, and the second load reaches 20 and prints it.
		PlayerPrefs.SetInt("timesOnMainMenu", 18);
		PlayerPrefs.SetInt("timeToAsk", 20);
		Load("MainMenu");
		Assert.DoesNotContain("Dialog.confirmation(", Printed);
		Load("MainMenu");
		Assert.Matches(@"Dialog\.confirmation\(.*""Rate"", ""No"", ""MainMenuScripts"", ""RateCallback"", ""Later""\)", Printed);
		// Answer 2 pushes the threshold from 20 to 40. Answer 0 opens the store page of the build
		// whose id ends in "Free" and records dontAskForRate.
		Do("send MainMenuScripts RateCallback 2");
		Assert.Equal(40, PlayerPrefs.GetInt("timeToAsk"));
		Do("send MainMenuScripts RateCallback 0");
		Assert.Matches(@"GoToPlayStore\.goToStore\(""[^""]*Free""\)", Printed);
		Assert.True(PlayerPrefs.HasKey("dontAskForRate"));
	}

	[Fact]
	public void ButtonsLoadScenesThroughTheLoadingScreen()
	{
		Load("MainMenu");
		Do("click Canvas/Workshop");
		// The button first fires the loading screen's Show trigger. The Workshop scene is active
		// after 0.2 s (four 0.05 s frames), and quick play reaches Game after a single frame.
		Assert.Contains("Show", Find<Animator>("Canvas/LoadingScreen").triggers);
		Frames(0.2f);
		Assert.Equal("Workshop", SceneManager.GetActiveScene().name);
		Load("MainMenu");
		Do("click Canvas/QuickPlay");
		Frames(0.05f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EscapeTwiceQuitConfirmationAndStoreLinks()
	{
		// In the workshop, Escape only prints a toast on the first press. The second press returns
		// to the main menu.
		Load("Workshop");
		Do("key Escape");
		Assert.Contains("Toaster.showMessage(\"Press back again to go to the main menu\")", Printed);
		Do("key Escape");
		Frames(0.05f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

		Do("click Canvas/CopyUrl");
		Assert.Matches(@"Clipboard\.pushToClipboard\(""[^""]+"", ""http", Printed);
		Assert.Contains("Toaster.showMessage(\"Url copied to clipboard\")", Printed);
		Do("click Canvas/GoToPaid");
		// The negative lookbehind requires the paid store id not to end in "Free", the reverse of
		// the rating test's match.
		Assert.Matches(@"GoToPlayStore\.goToStore\(""[^""]+(?<!Free)""\)", Printed);
		Do("click Canvas/Quit");
		Assert.Contains("Dialog.confirmation(\"Quit Game?\"", Printed);
		// Quit only asks at first. Answer 0 sets quitRequested and stores QuitWarning as 1, which
		// MenuRules relies on to skip the dialog next time.
		Assert.False(Application.quitRequested);
		Do("send GameManager QuitCallback 0");
		Assert.True(Application.quitRequested);
		Assert.Equal(1, PlayerPrefs.GetInt("QuitWarning"));
	}

	[Fact]
	public void SettingsAreStoredAndApplied()
	{
		Load("MainMenu");
		// The first menu load writes the defaults: music volume 0.2 and quality 5.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicVol"));
		Assert.Equal(5, PlayerPrefs.GetInt("quality"));
		Assert.Null(Obj("Canvas/Settings"));
		Do("click Canvas/SettingsButton");
		Do("set Canvas/Settings/MusicVolume 0.6");
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("musicVol"));
		// Leaving for the workshop and coming back checks that the stored 0.6 is reapplied to the
		// title theme and shown on the slider.
		Load("Workshop");
		Load("MainMenu");
		Frames(0.1f);
		Assert.Equal(0.6f, Find<AudioSource>("TitleTheme").volume);
		Do("click Canvas/SettingsButton");
		Assert.Equal(0.6f, Find<Slider>("Canvas/Settings/MusicVolume").value);
		// The music toggle writes 0 to musicVol. Moving the slider to 0.5 afterwards switches the
		// toggle back on.
		Do("click Canvas/Settings/MusicToggle");
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicVol"));
		Do("set Canvas/Settings/MusicVolume 0.5");
		Assert.Equal(0.5f, Find<Slider>("Canvas/Settings/MusicVolume").value);
		Assert.True(Find<Toggle>("Canvas/Settings/MusicToggle").isOn);
		Do("click Canvas/Settings/SfxToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("sfx"));
		Do("click Canvas/Settings/FpsToggle");
		Assert.Equal(1, PlayerPrefs.GetInt("fpsCounter"));
		Assert.NotNull(Obj("Canvas/FPSText"));
		Do("set Canvas/Settings/Quality 2");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(2, PlayerPrefs.GetInt("quality"));
		// Mute flips AudioListener.volume to 0, and a second click brings it back to 0.5.
		Assert.Equal("volOn", Find<Image>("Canvas/Mute").sprite.name);
		Do("click Canvas/Mute");
		Assert.Equal(0f, AudioListener.volume);
		Do("click Canvas/Mute");
		Assert.Equal(0.5f, AudioListener.volume);
	}

	[Fact]
	public void TitleThemeSurvivesLoadsAsOneCopyAndGameMusicPlaysInTurn()
	{
		Load("MainMenu");
		Frames(0.1f);
		AudioSource theme = Find<AudioSource>("TitleTheme");
		Assert.True(theme.isPlaying);
		Assert.Equal(0.2f, theme.volume);
		Load("Workshop");
		// The reference taken in the menu is still alive and playing after the workshop loads.
		// After returning to the menu only one TitleTheme exists, so the menu scene's copy is not
		// kept beside it.
		Assert.True(theme != null && theme.isPlaying);
		Load("MainMenu");
		Frames(0.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(TitleTheme)));
		Load("Game");
		Frames(0.1f);
		// In Game the title theme is gone and GameMusic plays. Stepping past the first clip's
		// length plus one second, in half-second frames, shows a different clip still playing.
		Assert.Null(Obj("TitleTheme"));
		AudioSource music = Find<AudioSource>("GameMusic");
		AudioClip first = music.clip;
		Assert.True(music.isPlaying);
		Frames(first.length + 1f, 0.5f);
		Assert.NotEqual(first, music.clip);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void MenuDroneShowsTheSavedLooks()
	{
		// Skin 2 selects the drone2 body and droneGun2 gun, glass colour 1 selects eyes1, and
		// sticker colour 2 comes out as 0000FF.
		PlayerPrefs.SetInt("playerSkin", 2);
		PlayerPrefs.SetInt("GlassColour", 1);
		PlayerPrefs.SetString("activeAccessory", "saw");
		PlayerPrefs.SetInt("activeSticker", 1);
		PlayerPrefs.SetInt("activeStickerColour", 2);
		PlayerPrefs.SetString("underGlow", "FF0000FF-00FF00FF");
		Load("MainMenu");
		Assert.Equal("drone2", Find<Image>("Canvas/MenuDrone/Body").sprite.name);
		Assert.Equal("droneGun2", Find<Image>("Canvas/MenuDrone/Gun").sprite.name);
		Assert.Equal("eyes1", Find<Image>("Canvas/MenuDrone/Glass/Eyes").sprite.name);
		Assert.NotNull(Obj("Canvas/MenuDrone/attachments/saw"));
		Assert.Equal("sticker1", Find<Image>("Canvas/MenuDrone/Stickers/Sticker1").sprite.name);
		Assert.Equal("0000FF".hexToColor(), Find<Image>("Canvas/MenuDrone/Stickers/Sticker1").color);
		Image glow = Find<Image>("Canvas/MenuDrone/Underglow");
		// The saved underglow holds two colours joined by a dash. After 1.5 s the image shows a
		// mix in which both red and green exceed 0.3.
		Frames(1.5f);
		Color mid = glow.color;
		Assert.True(mid.r > 0.3f && mid.g > 0.3f);
	}

	[Fact]
	public void FreeBuildShowsAdPartsAndPaidBuildTheReverse()
	{
		Load("MainMenu");
		Assert.NotNull(Obj("Canvas/AdBanner"));
		Assert.Null(Obj("Canvas/SpaceFiller"));
		Assert.Null(Obj("Canvas/PaidBadge"));
		Assert.Null(Obj("Canvas/DebugPanel"));

		// The paid case loads the scene directly and runs a zero-length frame before setting the
		// static VersionManager flags, then runs another frame so the scene reacts to them. The
		// flags are reset at the end because statics outlive the test.
		SceneManager.LoadScene("MainMenu");
		Engine.Frame(0);
		VersionManager.disableAdComponentsSt = VersionManager.isPaidVersionSt = VersionManager.isDebugSt = true;
		Engine.Frame(0);
		Assert.Null(Obj("Canvas/AdBanner"));
		Assert.NotNull(Obj("Canvas/SpaceFiller"));
		Assert.NotNull(Obj("Canvas/PaidBadge"));
		// The debug panel's GivePoints sets 500,000,000 points, and DeleteKeys removes the saved
		// key.
		Do("click Canvas/DebugPanel/GivePoints");
		Assert.Equal(500000000, PlayerPrefs.GetInt("researchPoints"));
		Do("click Canvas/DebugPanel/DeleteKeys");
		Assert.False(PlayerPrefs.HasKey("researchPoints"));
		VersionManager.disableAdComponentsSt = VersionManager.isPaidVersionSt = VersionManager.isDebugSt = false;
	}

	[Fact]
	public void ShareToFacebook()
	{
		Load("MainMenu");
		Assert.Null(Obj("Canvas/SharePanel"));
		Do("click Canvas/Share");
		Do("click Canvas/SharePanel/Facebook");
		// The Facebook share prints a link followed by two more fields separated by " | ".
		Assert.Matches(@"Facebook ShareLink: http\S+ \| .+ \| .+", Printed);
	}

	[Fact]
	public void StatisticsPanelShowsSavedTotals()
	{
		// The statistics panel shows the saved totals, and a key that was never saved shows "0".
		PlayerPrefs.SetInt("statsTotalKills", 42);
		PlayerPrefs.SetInt("hiScoreEndless", 900);
		Load("MainMenu");
		Assert.Equal("42", Text("Canvas/Statistics/statsTotalKills/Value"));
		Assert.Equal("900", Text("Canvas/Statistics/hiScoreEndless/Value"));
		Assert.Equal("0", Text("Canvas/Statistics/statsTotalDistance/Value"));
	}
}
