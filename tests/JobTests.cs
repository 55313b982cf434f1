/*
 * Drives the main-menu scene through the whole program path and checks what each user-facing job
 * leaves behind. Each test starts with Scene.Fresh, which resets the engine, the singletons and
 * the captured log. It then adjusts the returned GeneralSettings before Scene.Load, so the menu's
 * startup reads those values. Time only moves through MainMenuHost.Wait or EngineLoop.Frame, so
 * fades and scene loads are asserted after an explicit wait. Results are read from the menu's
 * fields, PlayerPrefs, the GUI drawing list and the console log.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>One test a job of the main menu, through the scene that the program loads.</summary>
public class JobTests
{
	[Fact]
	public void StartUpShowsTheStoredSettingsAndSetsUpTheServices()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.IsMusicEnabled = false;
		MainMenuController menu = Scene.Load();

		// On the default 800x480 screen the expected y is half the height times 1.13, i.e. 0.5 *
		// 480 * 1.13 = 271.2, compared to three decimals.
		Assert.Equal(0.5f * 480 * 1.13f, menu.classicModeRect.y, 3); // the phone's margin
		// Scene.Fresh sets two processors, and with that the phone is expected to pick the
		// "Simple" quality level.
		Assert.Equal("Simple", QualitySettings.names[QualitySettings.GetQualityLevel()]);
		Assert.Equal("Off", menu.settingsMusicValue);
		// Turning music off before load must mute the music source while leaving the shell sound
		// audible.
		Assert.True(menu.audio.mute);
		Assert.False(menu.shellSound.mute);
		Assert.Contains("GameAnalytics: session started, game key GAMEANALYTICS_GAME_KEY, build 1.3.1", Scene.Log);
		Assert.Contains("GameAnalytics: event DownloadedFrom:GooglePlay", Scene.Log);
		// The launch counter starts at 0 in fresh PlayerPrefs, so one load must raise it to
		// exactly 1.
		Assert.Equal(1, settings.TotalLaunches);
		Assert.True(Social.localUser.authenticated);
		// Assert.Single also fails if the restored inventory holds any item besides removeads.
		Assert.Equal("removeads", Assert.Single(menu.obtainedInventory).productId);
	}

	[Fact]
	public void TheSecondLaunchShowsOneAd()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.TotalLaunches = 1;
		Scene.Load();

		// Each network writes its own log line, so counting the three lines shows which network
		// served the ad.
		int revMob = Scene.Count("RevMob: full screen ad shown, app id REVMOB_ANDROID_APP_ID");
		int moPub = Scene.Count("MoPub: interstitial ad shown, ad unit MOPUB_FULLSCREEN_AD_UNIT_ID");
		int bubble = Scene.Count("appnext: bubble ad shown, app id YOUR_APPNEXT_APP_ID");
		// Exactly one of the three networks may show an ad, whichever it is.
		Assert.Equal(1, revMob + moPub + bubble);
		// Only the network that was shown has its counter raised, so each counter must equal that
		// network's 0 or 1.
		Assert.Equal(revMob, settings.TimesRevMobShown);
		Assert.Equal(moPub, settings.timesMoPubShown);
		Assert.Equal(2, settings.TotalLaunches);
		// The download-source event seen on the first launch must not be sent again on the second.
		Assert.DoesNotContain("DownloadedFrom", Scene.Log);
	}

	[Fact]
	public void TheMainScreenHighlightsAndFades()
	{
		Scene.Fresh();
		MainMenuController menu = Scene.Load();
		foreach (string text in new[] { "Classic Mode", "Endless Mode", "Tutorial", "Settings & Info", "REMOVE ADS!" })
			Assert.NotNull(Scene.Drawn(text));
		// Before the tutorial is done the classic button is drawn dimmed at 0.4 alpha.
		Assert.Equal(0.4f, Scene.Drawn("Classic Mode").alpha);
		float titleX = Scene.Drawn("webTitleImage").rect.x;

		Rect tutorial = menu.tutorialRect;
		// The touch y is taken from the bottom of the 480-pixel screen, so 480 - y - 10 lands 10
		// pixels inside the tutorial rect's top-left corner.
		Input.touches = new[] { new Touch { position = new Vector2(tutorial.x + 10, 480 - tutorial.y - 10) } };
		EngineLoop.Frame(MainMenuHost.FrameTime);
		Assert.Equal("menuHoverOptionSkin", Scene.Drawn("Tutorial").skin);
		// Hovering shifts the title image left of where it was first drawn.
		Assert.True(Scene.Drawn("webTitleImage").rect.x < titleX);

		Scene.Tap("Settings & Info");
		// After 0.2 seconds the switch to settings is mid-fade, so both the outgoing "Tutorial"
		// and the incoming "Blood :" labels are partly transparent.
		MainMenuHost.Wait(0.2f);
		Assert.InRange(Scene.Drawn("Tutorial").alpha, 0.01f, 0.99f);
		Assert.InRange(Scene.Drawn("Blood :").alpha, 0.01f, 0.99f);
	}

	[Fact]
	public void EndlessModeFadesTheMusicAndLoadsEndlessMode()
	{
		Scene.Fresh().IsTutorialDone = true;
		MainMenuController menu = Scene.Load();
		Scene.Tap("Endless Mode");
		// Two seconds covers the music fade-out, after which the level load is recorded.
		MainMenuHost.Wait(2);

		Assert.Equal("EndlessMode", EngineLoop.loadedLevel);
		Assert.Equal(0, menu.bgMusic.volume);
		Assert.True(LevelController.isInEndlessMode);
	}

	[Fact]
	public void TutorialLoadsTheTutorial()
	{
		Scene.Fresh();
		Scene.Load();
		Scene.Tap("Tutorial");
		MainMenuHost.Wait(2);

		Assert.Equal("Tutorial", EngineLoop.loadedLevel);
		Assert.True(LevelController.isInTutorial);
	}

	[Fact]
	public void ClassicLevelSelectTurnsItsPagesAndGoesBack()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.IsTutorialDone = true;
		settings.SetLevelStars(1, 2);
		MainMenuController menu = Scene.Load();
		Scene.Tap("Classic Mode");
		MainMenuHost.Wait(1);

		// Level buttons are the labels whose text parses as an integer, and 16 must be drawn
		// across both pages.
		Assert.Equal(16, GUI.drawn.FindAll(d => d.kind == "label" && int.TryParse(d.text, out _)).Count);
		// With pages 800 pixels wide, levels 1 to 12 sit on screen and 13 starts past the right
		// edge.
		Assert.InRange(Scene.Drawn("12").rect.x, 0, 800);
		Assert.True(Scene.Drawn("13").rect.x >= 800);
		Rect one = Scene.Drawn("1").rect;
		// Only level 1 has stars set, so 2 stored stars give exactly 2 achieved-star drawings on
		// the screen.
		Assert.Equal(2, GUI.drawn.FindAll(d => d.text == "classicModeButtonsStarAchievedTexture").Count);
		// Each star is shifted up by one button height before the test, so this counts star
		// drawings in the band just below button 1, expecting 2 achieved plus 1 empty.
		Assert.Equal(3, GUI.drawn.FindAll(d => d.text.StartsWith("classicModeButtonsStar") && one.Contains(new Vector2(d.rect.x, d.rect.y - one.height))).Count);
		Assert.NotNull(Scene.Drawn("classicModePageDotSelectedTexture"));
		Assert.NotNull(Scene.Drawn("classicModePageDotTexture"));

		// A swipe of -300 from (400, 200) turns to page 1, and 25 seconds lets the page slide
		// settle before the position is read.
		MainMenuHost.Swipe(400, 200, -300);
		MainMenuHost.Wait(25);
		Assert.Equal(1, menu.classicModeCurrentPage);
		Assert.InRange(Scene.Drawn("13").rect.x, 0, 800);
		MainMenuHost.Swipe(400, 200, 300);
		MainMenuHost.Wait(25);
		Assert.Equal(0, menu.classicModeCurrentPage);

		Scene.Tap("backButtonTexture");
		MainMenuHost.Wait(1);
		Assert.Equal(MainMenuController.State.Main, menu.currentState);
	}

	[Fact]
	public void ALevelButtonLoadsItsLevel()
	{
		Scene.Fresh().IsTutorialDone = true;
		MainMenuController menu = Scene.Load();
		Scene.Tap("Classic Mode");
		MainMenuHost.Wait(1);
		Scene.Tap("5");
		MainMenuHost.Wait(2);

		// Button 5 loads the scene named ClassicModeLevel2, while the static level keeps the
		// number 5.
		Assert.Equal("ClassicModeLevel2", EngineLoop.loadedLevel);
		Assert.Equal(5, MainMenuController.level);
		Assert.Equal(0, menu.bgMusic.volume);
		Assert.False(LevelController.isInSurvivalMode || LevelController.isInEndlessMode || LevelController.isInTutorial);
	}

	[Fact]
	public void SettingsFlipAndAreStored()
	{
		GeneralSettings settings = Scene.Fresh();
		MainMenuController menu = Scene.Load();
		Scene.Tap("Settings & Info");
		MainMenuHost.Wait(1);
		Assert.NotNull(Scene.Drawn("Normal"));

		// Each value is tapped once, so every setting is flipped away from its default.
		Scene.Tap(menu.settingsBloodValueRect);
		Scene.Tap(menu.settingsAudioValueRect);
		Scene.Tap(menu.settingsMusicValueRect);
		Scene.Tap(menu.settingsLeftHandedValueRect);
		Scene.Tap(menu.settingsBeginnerModeValueRect);
		Assert.NotNull(Scene.Drawn("Green"));
		Assert.Equal(new[] { "Off", "Off", "On", "On" }, new[] { menu.settingsAudioValue, menu.settingsMusicValue, menu.settingsLeftHandedValue, menu.settingsBeginnerModeValue });
		// Blood colour, audio and music are stored as 0 for off, and left-handed and beginner mode
		// as 1 for on.
		Assert.Equal(0, PlayerPrefs.GetInt("redBlood"));
		Assert.Equal(0, PlayerPrefs.GetInt("audio"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("leftHanded"));
		Assert.Equal(1, PlayerPrefs.GetInt("beginnerMode"));
		Assert.True(menu.shellSound.mute && menu.audio.mute);

		Rect slider = menu.settingsPadSensitivityValueRect;
		// Tapping a quarter of the way along the slider changes the sensitivity in memory but does
		// not write PlayerPrefs yet.
		MainMenuHost.Tap(slider.x + slider.width * 0.25f, slider.y + slider.height / 2);
		Assert.False(PlayerPrefs.HasKey("padSensitivity"));
		Scene.Tap(menu.settingsCreditsRect);
		MainMenuHost.Wait(2);
		Assert.Equal("Credits", EngineLoop.loadedLevel);
		// Leaving for Credits writes the slider's value, 0.75 for that quarter-way tap.
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("padSensitivity"), 2);
		Assert.Equal(1, settings.TotalLaunches); // not a debug build: nothing cleared
	}

	[Fact]
	public void RemoveAdsFailsUnpaid()
	{
		GeneralSettings settings = Scene.Fresh();
		Scene.Load();
		Scene.Tap("REMOVE ADS!");
		MainMenuHost.Wait(0.2f);

		Assert.Contains("billing: purchase of removeads failed, unpaid", Scene.Log);
		Assert.False(settings.AreAdsRemoved);
		Assert.NotNull(Scene.Drawn("REMOVE ADS!"));
	}

	[Fact]
	public void TheChineseBuildShowsAdunionAdsAndOpensItsLinks()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.chineseVersion = true;
		settings.TotalLaunches = 1;
		Scene.Load();

		Assert.Contains("Adunion: set up", Scene.Log);
		// The Chinese build routes every ad through Adunion, so RevMob and the others must stay
		// silent.
		Assert.Equal(1, Scene.Count("Adunion: full screen ad shown for gamestart")); // once, though the launch ad is due
		Assert.Equal(1, Scene.Count("Adunion: banner ad shown at position 6"));
		Assert.DoesNotContain("RevMob:", Scene.Log);
		Scene.Tap("More games");
		Scene.Tap("Ratings");
		Assert.Contains("web view: " + settings.aldeniaMoreGamesUrl, Scene.Log);
		Assert.Contains("web view: " + settings.aldeniaScoreUrl, Scene.Log);

		// Back quits the menu, and the Adunion ads must be torn down first.
		MainMenuHost.Back();
		Assert.Contains("Adunion: ads destroyed", Scene.Log);

		// EngineLoop.Reset without Fresh keeps the settings singleton, so the second load still
		// runs the Chinese build.
		EngineLoop.Reset();
		Scene.Load();
		Scene.Tap("Tutorial");
		MainMenuHost.Wait(2);
		Assert.Contains("Adunion: banner ad closed", Scene.Log);
	}

	[Fact]
	public void EscapeQuits()
	{
		Scene.Fresh();
		Scene.Load();
		MainMenuHost.Back();

		Assert.True(EngineLoop.hasQuit);
		Assert.True(PlayerPrefs.HasKey("padSensitivity")); // stored as the menu closed
	}

	[Fact]
	public void SettingsLiveInPlayerPrefsUnderTheirKeys()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.IsAudioEnabled = false;
		settings.EndlessHighscore = 120;
		settings.AreAdsRemoved = true;

		Assert.Equal(0, PlayerPrefs.GetInt("audio"));
		Assert.Equal(120, PlayerPrefs.GetInt("endlessScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("areAdsRemoved"));
		// TimeBetweenAds is expected to default to 30 without any stored value.
		Assert.Equal(30, settings.TimeBetweenAds);
	}

	[Fact]
	public void SignInReportsTheFirstAchievement()
	{
		Scene.Fresh();
		// A successful sign-in passes true to ProcessAuthentication, which should report
		// Achievement01 fully complete.
		Social.localUser.Authenticate(SocialGame.GetInstance().ProcessAuthentication);

		IAchievement[] kept = null;
		Social.LoadAchievements(achievements => kept = achievements);
		IAchievement achievement = Assert.Single(kept);
		Assert.Equal("Achievement01", achievement.id);
		Assert.Equal(100, achievement.percentCompleted);
	}
}
