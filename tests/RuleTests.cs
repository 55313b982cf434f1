/*
 * Pins down the lower-level behaviour the menu jobs rely on. It covers GeneralSettings defaults
 * and PlayerPrefs keys, device classification from the display metrics, and the flags set before
 * each level load. It also covers the tutorial gate, the launch-ad order, billing persistence and
 * debug-only behaviour. Like JobTests, each case begins with Scene.Fresh and passes time only
 * through MainMenuHost.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void GeneralSettingsDefaults()
	{
		GeneralSettings settings = Scene.Fresh();
		Assert.True(settings.IsAudioEnabled && settings.IsMusicEnabled && settings.IsRedBloodEnabled && settings.IsFirstTimeWithMG);
		Assert.False(settings.IsLeftHandedEnabled || settings.IsTutorialDone || settings.AreAdsRemoved || settings.AskForReviewOkPressed);
		Assert.Equal(0, settings.EndlessHighscore + settings.TotalLaunches + settings.TimesRevMobShown + settings.GetLevelStars(1));
		// A stored 2 reads as off, so the check treats only a specific value as enabled rather
		// than any non-zero value.
		PlayerPrefs.SetInt("music", 2);
		settings.IsAudioEnabled = false;
		settings.IsLeftHandedEnabled = true;
		Assert.False(settings.IsMusicEnabled || settings.IsAudioEnabled);
		Assert.True(settings.IsLeftHandedEnabled);

		Screen.width = 800; Screen.height = 480; Screen.dpi = 240;
		// ReadDisplay must run after changing Screen, because beginner mode is derived from the
		// display it last read.
		Scene.ReadDisplay();
		Assert.False(settings.IsBeginnerModeEnabled);
		// 800x480 at 240 dpi leaves beginner mode off, while 1920x1200 at the same dpi switches it
		// on.
		Screen.width = 1920; Screen.height = 1200;
		Scene.ReadDisplay();
		Assert.True(settings.IsBeginnerModeEnabled);
		settings.IsBeginnerModeEnabled = false;
		Assert.False(settings.IsBeginnerModeEnabled);

		Assert.Equal(1, settings.PadSensitivity);
		Assert.False(PlayerPrefs.HasKey("padSensitivity"));
		settings.PadSensitivity = 0.7f;
		PlayerPrefs.SetFloat("padSensitivity", 0.9f);
		Assert.Equal(0.7f, settings.PadSensitivity); // cached
		// Dropping the cached value makes the next read fall through to the stored 0.9.
		settings.ResetTempPadSensitivity();
		Assert.Equal(0.9f, settings.PadSensitivity);
		settings.PadSensitivity = 0;
		PlayerPrefs.SetFloat("padSensitivity", 1.2f);
		Assert.Equal(1.2f, settings.PadSensitivity); // 0 is never cached
	}

	[Fact]
	public void DeviceClassSetsTheLayoutAndTheQuality()
	{
		GeneralSettings settings = Scene.Fresh();
		// At 240 dpi, 1200 pixels is 5 inches high, enough to count as a tablet.
		MainMenuController menu = Scene.Load(1920, 1200, 240); // 8 x 5 inches: a tablet
		Assert.True(settings.IsTabletOrDesktopComputer);
		// Tablets use a factor of 1.2 instead of the phone's 1.13: 0.5 * 1200 * 1.2 = 720.
		Assert.Equal(0.5f * 1200 * 1.2f, menu.classicModeRect.y, 3);

		// 1199 / 240 is about 4.996 inches, just under the tablet threshold.
		Screen.height = 1199; // under 5 inches
		Scene.ReadDisplay();
		Assert.False(settings.IsTabletOrDesktopComputer);

		Scene.Fresh();
		// With one processor instead of the two set by Fresh, the lower "Super simple" quality
		// level is chosen.
		SystemInfo.processorCount = 1;
		Scene.Load();
		Assert.Equal("Super simple", QualitySettings.names[QualitySettings.GetQualityLevel()]);
	}

	[Fact]
	public void LevelScoresAndStarsAreKeptApartByLevel()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.SetLevelHighScore(3, 500);
		settings.SetLevelStars(3, 2);

		Assert.Equal(500, PlayerPrefs.GetInt("level3Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("level3StarsAchieved"));
		// Level 4 was never written, so both its score and stars must read 0.
		Assert.Equal(0, settings.GetLevelHighScore(4) + settings.GetLevelStars(4));
		Assert.Equal(2, settings.GetLevelStars(3));
	}

	[Fact]
	public void SocialGameSharesTheSettingsKeys()
	{
		GeneralSettings settings = Scene.Fresh();
		SocialGame social = SocialGame.GetInstance();
		// The highest level reached starts at 1, not 0.
		Assert.Equal(1, social.MaxLevelReached);

		settings.MaxLevelReached = 7;
		settings.IsRedBloodEnabled = false;
		settings.EndlessHighscore = 40;
		settings.EndlessHighSurvivalTime = 50;
		settings.TotalTimePlayed = 60;
		// SocialGame reads the same PlayerPrefs keys, so values written through GeneralSettings
		// show up at once.
		Assert.Equal(7, social.MaxLevelReached);
		Assert.False(social.IsRedBloodEnabled);
		Assert.Equal(new[] { 40, 50, 60 }, new[] { social.EndlessHighscore, social.EndlessHighSurvivalTime, social.TotalTimePlayed });
	}

	[Fact]
	public void FailedSignInReportsNothing()
	{
		Scene.Fresh();
		int before = 0;
		Social.LoadAchievements(achievements => before = achievements.Length);
		// The achievement count is taken before and after, so a failed sign-in must add none.
		SocialGame.GetInstance().ProcessAuthentication(false);

		IAchievement[] after = null;
		Social.LoadAchievements(achievements => after = achievements);
		Assert.Equal(before, after.Length);
	}

	[Theory]
	[InlineData(5, "ClassicModeLevel5", "ClassicModeLevel2", false, false, false)]
	[InlineData(8, "ClassicModeLevel8", "ClassicModeLevel4", false, true, false)]
	[InlineData(0, "EndlessMode", "EndlessMode", true, false, false)]
	[InlineData(0, "Tutorial", "Tutorial", false, false, true)]
	public void FadeOutSoundAndLoadLevelSetsTheFlags(int level, string asked, string loaded, bool endless, bool survival, bool tutorial)
	{
		Scene.Fresh();
		// The flags are preset, many of them away from what the row expects, so the assertions
		// pass only if the load sets each flag itself.
		LevelController.isInEndlessMode = LevelController.isInSurvivalMode = LevelController.isInTutorial = !endless;
		PrivateBehaviour.isInSurvivalMode = HummerBehaviour.isInSurvivalMode = TankBehaviour.isInSurvivalMode = level > 0 && !survival;
		MainMenuController menu = Scene.Load();
		MainMenuController.level = level;
		// The coroutine is started directly with the requested scene name, and two seconds let the
		// fade and load finish.
		menu.StartCoroutine(menu.FadeOutSoundAndLoadLevel(asked));
		MainMenuHost.Wait(2);

		Assert.Equal(loaded, EngineLoop.loadedLevel);
		Assert.Equal(endless, LevelController.isInEndlessMode);
		Assert.Equal(tutorial, LevelController.isInTutorial);
		Assert.Equal(new[] { survival, survival, survival, survival },
			new[] { LevelController.isInSurvivalMode, PrivateBehaviour.isInSurvivalMode, HummerBehaviour.isInSurvivalMode, TankBehaviour.isInSurvivalMode });
	}

	[Fact]
	public void ClassicAndEndlessWaitForTheTutorial()
	{
		Scene.Fresh();
		MainMenuController menu = Scene.Load();
		Scene.Tap("Classic Mode");
		Scene.Tap("Endless Mode");
		MainMenuHost.Wait(2);
		// Before the tutorial is done, both taps are ignored: nothing loads and the menu stays on
		// Main.
		Assert.Null(EngineLoop.loadedLevel);
		Assert.Equal(MainMenuController.State.Main, menu.currentState);

		Scene.Fresh().IsTutorialDone = true;
		Scene.Load();
		// Once the tutorial is done, both buttons are drawn at full alpha instead of 0.4.
		Assert.Equal(1, Scene.Drawn("Classic Mode").alpha);
		Assert.Equal(1, Scene.Drawn("Endless Mode").alpha);
	}

	[Fact]
	public void LaunchAdRules()
	{
		Scene.Fresh();
		Scene.Load();
		Assert.DoesNotContain(" ad shown", Scene.Log); // never on the first launch

		GeneralSettings settings = Scene.Fresh();
		settings.TotalLaunches = 1;
		// With RevMob and MoPub both at their caps, the launch ad falls through to appnext's
		// bubble.
		settings.TimesRevMobShown = settings.maxTimesRevMobShown;
		settings.timesMoPubShown = settings.maxTimesMoPubShown;
		Scene.Load();
		Assert.Contains("appnext: bubble ad shown", Scene.Log);
		// Counting the shared suffix " ad shown" confirms no other network also fired.
		Assert.Equal(1, Scene.Count(" ad shown"));
	}

	[Fact]
	public void BillingUnpaidAgainstOwned()
	{
		GeneralSettings settings = Scene.Fresh();
		settings.TotalLaunches = 1;
		// Marking removeads as owned makes the startup inventory restore the purchase.
		GoogleIAB.ownedForTest.Add("removeads");
		Scene.Load();
		Assert.True(settings.AreAdsRemoved);
		Assert.Null(Scene.Drawn("REMOVE ADS!"));
		MainMenuHost.Back();
		// Fresh(true) keeps PlayerPrefs, so this run starts with ads already removed.
		Scene.Fresh(true);
		Scene.Load();
		Assert.DoesNotContain(" ad shown", Scene.Log); // the next launch knows that ads are removed

		settings = Scene.Fresh();
		// With purchases set to succeed, the same tap that failed unpaid now removes ads and hides
		// the button.
		GoogleIAB.purchasesSucceedForTest = true;
		Scene.Load();
		Scene.Tap("REMOVE ADS!");
		MainMenuHost.Wait(0.2f);
		Assert.True(settings.AreAdsRemoved);
		Assert.Null(Scene.Drawn("REMOVE ADS!"));
	}

	[Fact]
	public void DebugOnlyBehaviour()
	{
		Scene.Fresh();
		// Log writes only when isDebugScheme is set, so the first call leaves the captured log
		// unchanged.
		GeneralSettings.Log("hidden");
		Assert.DoesNotContain("hidden", Scene.Log);
		GeneralSettings.isDebugScheme = true;
		GeneralSettings.Log("shown");
		Assert.Contains("shown", Scene.Log);

		MainMenuController menu = Scene.Load();
		// In a debug build, opening Credits clears PlayerPrefs, so the launch counter stored at
		// load is gone.
		Debug.isDebugBuild = true;
		Scene.Tap("Settings & Info");
		MainMenuHost.Wait(1);
		Scene.Tap(menu.settingsCreditsRect);
		MainMenuHost.Wait(2);
		Assert.Equal("Credits", EngineLoop.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("totalLaunches"));
	}
}
