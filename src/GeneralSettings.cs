/*
 * Keeps the game's persistent settings, progress, statistics and achievement flags in Unity
 * PlayerPrefs, behind one shared object obtained through GetInstance. Nearly every property maps a
 * private key string to one PlayerPrefs entry: booleans are stored as 0 or 1, getters fall back to
 * a fixed default when the key is absent, and each setter calls PlayerPrefs.Save straight away.
 * Per-level score and star entries build their keys from the level number. Some values are
 * constants exposed through read-only properties, pad sensitivity is cached in memory between
 * reads, and static Log helpers reach the Unity console only when isDebugScheme is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang;
 
[System.Serializable]
public class GeneralSettings
{
	
	[System.NonSerialized]
	static GeneralSettings instance = null;
	
	//getter and setter for retrieved settings
	[HideInInspector] public bool chineseVersion = false;

	//links for buttons
	[HideInInspector] public string aldeniaMoreGamesUrl = "http://list.moregames.example/android?language=en&tag=moregames";
	[HideInInspector] public string aldeniaScoreUrl = "https://play.google.com/store/apps/details?id=com.renlevo.stormgunnerpro";

	//our PlayerPrefs keys constants to avoid mistakes
	private string AUDIO_KEY = "audio";
	private string MUSIC_KEY = "music";
	/// <summary>
	/// Several of these key strings (redBlood, endlessScore, endlessTime, totalTime, reachedLevel)
	/// are also used by SocialGame, so both classes read and write the same stored entries;
	/// renaming one here without the other would split them.
	/// </summary>
	private string BLOOD_KEY = "redBlood";
	private string LEFTHANDED_KEY = "leftHanded";
	private string BEGINNERMODE_KEY = "beginnerMode";
	private string ENDLESSSCORE_KEY = "endlessScore";
	private string ENDLESSTIME_KEY = "endlessTime";
	private string TOTALTIME_KEY = "totalTime";
	private string TOTAL_LAUNCHES_KEY = "totalLaunches";
	private string ASKFORREVIEW_OK_PRESSED_KEY = "askForReviewOKPressed";
	private string ASKFORREVIEW_LAST_SHOWN_TIME_KEY = "askForReviewLastShownTime";
	private string REACHEDLEVEL_KEY = "reachedLevel";
	private string TUTORIAL_KEY = "tutorialDone";
	private string STATS_TIMEPLAYED_KEY = "statsTimePlayed";
	private string LITTLE_TIME_ACHIEVEMENT_KEY = "statsLittleTimePlayedAchievement";
	private string BIG_TIME_ACHIEVEMENT_KEY = "statsBigTimePlayedAchievement";
	private string STATS_SOLDIERS_KILLED_KEY = "statsSoldiersKilled";
	private string LITTLE_KILLS_ACHIEVEMENT_KEY = "statsLittleKillsAchievement";
	private string BIG_KILLS_ACHIEVEMENT_KEY = "statsBigKillsAchievement";
	private string SLEDGEHAMMER_ACHIEVEMENT_KEY = "trollSeldgAchievement";
	private string TANK_AK_ACHIEVEMENT_KEY = "tankAKLoolAchievement";
	private string TANK_MG_ACHIEVEMENT_KEY = "tankMGGYAYAYAchievement";
	private string HEALTHY_BUDDY_ACHIEVEMENT_KEY = "healthyBuddyAchievement";
	private string UNTOUCHABLE_ACHIEVEMENT_KEY = "untouchableAchievement";
	private string STEEL_ACHIEVEMENT_KEY = "steelAchievement";
	private string SHOOTER_ACHIEVEMENT_KEY = "shooterAchievement";
	private string PEACEMAKER_ACHIEVEMENT_KEY = "peacemakerAchievement";
	private string SNIPER_ACHIEVEMENT_KEY = "snippppperAchievement";
	private string LOOSER_ACHIEVEMENT_KEY = "looserAchievement";
	private string TUTORIAL_COMPLETED_KEY = "tutorialCompleted";
	
	/// <summary>
	/// Filled by the constructor with one entry for each of the platform names "Android" and "IOS",
	/// so lookups must use those exact strings.
	/// </summary>
	public Dictionary<string, string> revMobAppIDs = new Dictionary<string, string>();
	public bool shouldShowRevMobAd = true;
	public float timeWhenAdLastShown;
	public float timeWhenBannerAdLastShown;
	/// <summary>
	/// Fixed intervals returned by TimeBetweenAds, TimeBetweenBannerAds and TimeShowingBannerAds;
	/// being readonly, they can only be changed here.
	/// </summary>
	readonly float timeBetweenAds = 30;
	readonly float timeBetweenBannerAds = 60;
	readonly float timeShowingBannerAds = 5;
	
	private string FIRST_TIME_WITH_MG_KEY = "firstTimeWithMG";
	private string FIRST_TIME_WITH_BZ_KEY = "firstTimeWithBZ";

	//this is the version of the game currently
	private readonly string version = "1.3.1";

	public readonly string tapgageInterstitialAdSlotId = "236";
	private readonly string tapgageOfferWallSlotId = "237";
	
	//number of levels that have been released
	private readonly int totalNumberOfLevels = 16;
	private readonly int maxStarNumber = 3;
	
	public GA gameAnalyticsScript;
	
	/// <summary>
	/// Private, so GetInstance is the only way to get an object; it also fills revMobAppIDs.
	/// </summary>
	private GeneralSettings()
	{
		revMobAppIDs["Android"] = "REVMOB_ANDROID_APP_ID";
		revMobAppIDs["IOS"] = "REVMOB_IOS_APP_ID";
	}
	
	/// <summary>
	/// Creates the shared object on the first call and returns that same object on every later
	/// call.
	/// </summary>
	public static GeneralSettings GetInstance()
	{
		if(instance == null)
		{
			instance = new GeneralSettings();
		}
		return instance;
	}
	
	//setter and getter changes the PlayerPrefs variables, this same idea will be used in all the variables
	public virtual bool IsAudioEnabled {
		// An absent key counts as enabled, so audio is on for a fresh install; only a stored value
		// other than 1 turns it off.
		get { return  (PlayerPrefs.HasKey(AUDIO_KEY) == false) || PlayerPrefs.GetInt (AUDIO_KEY) == 1; }
		set { 
			// Booleans are saved as 1 for true and 0 for false, and Save writes them out at once
			// rather than waiting for the application to quit.
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (AUDIO_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsMusicEnabled {
		get { return (PlayerPrefs.HasKey(MUSIC_KEY) == false) || PlayerPrefs.GetInt (MUSIC_KEY) == 1; }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (MUSIC_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsRedBloodEnabled {
		get { return ((PlayerPrefs.HasKey(BLOOD_KEY) == false) || PlayerPrefs.GetInt(BLOOD_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (BLOOD_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}

	public virtual bool IsLeftHandedEnabled {
		// Unlike audio, music and blood, this flag defaults to false: it needs both the key and a
		// stored 1.
		get {return (PlayerPrefs.HasKey (LEFTHANDED_KEY)  && PlayerPrefs.GetInt(LEFTHANDED_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (LEFTHANDED_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsBeginnerModeEnabled {
		get {
			// A stored choice always wins; without one, the default follows the device, true when
			// IsTabletOrDesktopComputer reports a large screen and false otherwise.
			if (PlayerPrefs.HasKey (BEGINNERMODE_KEY))
			{
				return PlayerPrefs.GetInt(BEGINNERMODE_KEY) == 1;
			}
			else if (IsTabletOrDesktopComputer) //computers don't need pad on default
			{
				return true;
			}
			else 
			{
				return false;
			}
		}
		set {
			
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (BEGINNERMODE_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual int EndlessHighscore {
		get {
			// A missing score reads as 0, so any first result is higher; the setter overwrites
			// without comparing, so callers have to check that a new score is better before
			// setting it.
			return (PlayerPrefs.HasKey(ENDLESSSCORE_KEY) == false)?0:PlayerPrefs.GetInt(ENDLESSSCORE_KEY); }
		set {
			PlayerPrefs.SetInt (ENDLESSSCORE_KEY, value);
			PlayerPrefs.Save();
		}
	}

	public virtual int EndlessHighSurvivalTime {
		get {
			return (PlayerPrefs.HasKey (ENDLESSTIME_KEY) == false)?0:PlayerPrefs.GetInt(ENDLESSTIME_KEY);
		}
		set {
			PlayerPrefs.SetInt (ENDLESSTIME_KEY, value);
			PlayerPrefs.Save();
		}
	}

	private string GetLevelHighScoreKey (int level)
	{
		// Builds per-level keys such as "level3Score" for level 3; there is no range check, so any
		// int, including 0 or a negative number, gets its own entry.
		return "level" + level.ToString() + "Score";
	}

	public virtual int GetLevelHighScore (int level)
	{
		string levelKey = GetLevelHighScoreKey(level);
		return (PlayerPrefs.HasKey(levelKey) == false)?0:PlayerPrefs.GetInt(levelKey);
	}

	public virtual void SetLevelHighScore (int level, int highScore)
	{
		string levelKey = GetLevelHighScoreKey(level);
		PlayerPrefs.SetInt (levelKey, highScore);
		PlayerPrefs.Save();
	}

	private string GetLevelStarsKey (int level)
	{
		// Same pattern with a different suffix, giving "level3StarsAchieved" for level 3, so the
		// score and the stars of one level never share a key.
		return "level" + level.ToString() + "StarsAchieved";
	}

	public virtual int GetLevelStars (int level)
	{
		string levelKey = GetLevelStarsKey(level);

		return (PlayerPrefs.HasKey(levelKey) == false)?0:PlayerPrefs.GetInt(levelKey);

	}

	/// <summary>
	/// Stores the count as given; nothing here clamps it to MaxStarNumber.
	/// </summary>
	public virtual void SetLevelStars (int level, int stars)
	{
		string levelKey = GetLevelStarsKey(level);
		PlayerPrefs.SetInt (levelKey, stars);
		PlayerPrefs.Save();
	}
	
	public virtual int TotalTimePlayed {
		get {
			return (PlayerPrefs.HasKey(TOTALTIME_KEY) == false)?0:PlayerPrefs.GetInt(TOTALTIME_KEY);
		}
		set {
			PlayerPrefs.SetInt (TOTALTIME_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	public virtual int TotalLaunches {
		get {
			return (PlayerPrefs.HasKey(TOTAL_LAUNCHES_KEY) == false)?0:PlayerPrefs.GetInt(TOTAL_LAUNCHES_KEY);
		}
		set {
			PlayerPrefs.SetInt (TOTAL_LAUNCHES_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool AskForReviewOkPressed {
		get {
			// Defaults to false until the setter stores true.
			return (PlayerPrefs.HasKey (ASKFORREVIEW_OK_PRESSED_KEY) && PlayerPrefs.GetInt (ASKFORREVIEW_OK_PRESSED_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (ASKFORREVIEW_OK_PRESSED_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual float AskForReviewLastShownTime {
		get {
			// Stored as a float, unlike the integer counters above; an absent key reads as 0.
			return (PlayerPrefs.HasKey(ASKFORREVIEW_LAST_SHOWN_TIME_KEY) == false)?0:PlayerPrefs.GetFloat(ASKFORREVIEW_LAST_SHOWN_TIME_KEY);
		}
		set {
			PlayerPrefs.SetFloat (ASKFORREVIEW_LAST_SHOWN_TIME_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	public virtual int MaxLevelReached {
		get {
			return 1000; //we unlock everything by giving them this stupid code
		}
		set {
			// The setter still writes reachedLevel, and SocialGame.MaxLevelReached reads that same
			// key, so a value stored here shows up there even though this getter does not read it.
			PlayerPrefs.SetInt (REACHEDLEVEL_KEY, value);
			PlayerPrefs.Save();
		}
	}

	public virtual bool IsTutorialDone {
		get { return (PlayerPrefs.HasKey(TUTORIAL_KEY) && PlayerPrefs.GetInt(TUTORIAL_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (TUTORIAL_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual float StatsTimePlayed {
		get {
			// Kept as a float, while TotalTimePlayed is an int under a different key; the two are
			// separate entries.
			return (PlayerPrefs.HasKey(STATS_TIMEPLAYED_KEY) == false)?0:PlayerPrefs.GetFloat(STATS_TIMEPLAYED_KEY);
		}
		
		set {
			PlayerPrefs.SetFloat (STATS_TIMEPLAYED_KEY, value);
			PlayerPrefs.Save();
		}
	}	
	
	public virtual bool IsLittleTimeAchievementReported {
		// Each of these achievement flags defaults to false and, once set to true, stays true in
		// storage until the setter is called with false.
		get { return (PlayerPrefs.HasKey(LITTLE_TIME_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(LITTLE_TIME_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (LITTLE_TIME_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsBigTimeAchievementReported {
		get { return (PlayerPrefs.HasKey(BIG_TIME_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(BIG_TIME_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (BIG_TIME_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual int StatsSoldiersKilled {
		get {
			return (PlayerPrefs.HasKey(STATS_SOLDIERS_KILLED_KEY) == false)?0:PlayerPrefs.GetInt(STATS_SOLDIERS_KILLED_KEY);
		}
		
		set {
			PlayerPrefs.SetInt (STATS_SOLDIERS_KILLED_KEY, value);
			PlayerPrefs.Save();
		}
	}	
	
	public virtual bool IsLittleKillsAchievementReported {
		get { return (PlayerPrefs.HasKey(LITTLE_KILLS_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(LITTLE_KILLS_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (LITTLE_KILLS_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}

	public virtual bool IsBigKillsAchievementReported {
		get { return (PlayerPrefs.HasKey(BIG_KILLS_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(BIG_KILLS_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (BIG_KILLS_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsSledgehammerReported {
		get { return (PlayerPrefs.HasKey(SLEDGEHAMMER_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(SLEDGEHAMMER_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (SLEDGEHAMMER_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsTankDestroyedByAKReported {
		get { return (PlayerPrefs.HasKey(TANK_AK_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(TANK_AK_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (TANK_AK_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsTankDestroyedMGReported {
		get { return (PlayerPrefs.HasKey(TANK_MG_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(TANK_MG_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (TANK_MG_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsHealthyBuddyReported {
		get { return (PlayerPrefs.HasKey(HEALTHY_BUDDY_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(HEALTHY_BUDDY_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (HEALTHY_BUDDY_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}

	public virtual bool IsUntouchableReported {
		get { return (PlayerPrefs.HasKey(UNTOUCHABLE_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(UNTOUCHABLE_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (UNTOUCHABLE_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}

	public virtual bool IsSteelReported {
		get { return (PlayerPrefs.HasKey(STEEL_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(STEEL_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (STEEL_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsShooterReported {
		get { return (PlayerPrefs.HasKey(SHOOTER_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(SHOOTER_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (SHOOTER_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}	
	
	public virtual bool IsPeacemakerReported {
		get { return (PlayerPrefs.HasKey(PEACEMAKER_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(PEACEMAKER_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (PEACEMAKER_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsSniperReported {
		get { return (PlayerPrefs.HasKey(SNIPER_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(SNIPER_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (SNIPER_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsLooserReported {
		get { return (PlayerPrefs.HasKey(LOOSER_ACHIEVEMENT_KEY) && PlayerPrefs.GetInt(LOOSER_ACHIEVEMENT_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (LOOSER_ACHIEVEMENT_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual bool IsTutorialCompleted {
		get { return (PlayerPrefs.HasKey(TUTORIAL_COMPLETED_KEY) && PlayerPrefs.GetInt(TUTORIAL_COMPLETED_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (TUTORIAL_COMPLETED_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual string GameAnalyticsGameKey {get{return "GAMEANALYTICS_GAME_KEY";}}
	
	public virtual string GameAnalyticsSecretKey {get{return "GAMEANALYTICS_SECRET_KEY";}}

	public virtual string TapgageAppID {get{return "TAPGAGE_APP_ID";}}

	/// <summary>
	/// The smaller of the two pixel-to-DPI ratios must reach 5; for example, 1200/200 = 6 and
	/// 1920/192 = 10 give a minimum of 6, so the result is true, while 600/200 = 3 would make it
	/// false.
	/// </summary>
	public virtual bool IsAndroidTablet {get{ return Mathf.Min(DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI, DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI) >= 5 ; }}
	
	/// <summary>
	/// Returns IsAndroidTablet unchanged; the default of IsBeginnerModeEnabled depends on it.
	/// </summary>
	public virtual bool IsTabletOrDesktopComputer {get{ return IsAndroidTablet; }}

	/// <summary>
	/// True on single-core devices, and also if the reported processor count is 0 or less.
	/// </summary>
	public virtual bool IsOldDevice {get{return SystemInfo.processorCount <= 1; }}

	public virtual float TimeBetweenAds {get { return timeBetweenAds; }}

	public virtual float TimeBetweenBannerAds {get { return timeBetweenBannerAds; }}

	public virtual float TimeShowingBannerAds {get { return timeShowingBannerAds; }}
	
	public virtual bool IsFirstTimeWithMG {
		// Like audio, these first-time flags read true until something stores false.
		get { return (PlayerPrefs.HasKey(FIRST_TIME_WITH_MG_KEY) == false) || PlayerPrefs.GetInt (FIRST_TIME_WITH_MG_KEY) == 1; }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (FIRST_TIME_WITH_MG_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	public virtual bool IsFirstTimeWithBZ {
		get { return (PlayerPrefs.HasKey(FIRST_TIME_WITH_BZ_KEY) == false) || PlayerPrefs.GetInt (FIRST_TIME_WITH_BZ_KEY) == 1; }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (FIRST_TIME_WITH_BZ_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}

	public virtual string Version {get{return version;}}

	public virtual string TapgageInterstitialAdSlotId {get{return tapgageInterstitialAdSlotId;}}

	public virtual string TapgageOfferWallSlotId {get{return tapgageOfferWallSlotId;}}

	public virtual int TotalNumberOfLevels {get{return totalNumberOfLevels;}}
	public virtual int MaxStarNumber {get{return maxStarNumber;}}

	//Each time hit pad, sensitivity is recalculated, and this is the temporary value
	float tempPadSensitivity = 0;
	/// <summary>
	/// Key for the stored sensitivity; tempPadSensitivity caches that value so repeated reads skip
	/// PlayerPrefs.
	/// </summary>
	private readonly string PAD_SENSITIVITY_KEY = "padSensitivity";

	public virtual void ResetTempPadSensitivity() {
		// Setting the cache to 0 marks it empty, so the next PadSensitivity read goes back to
		// PlayerPrefs.
		tempPadSensitivity = 0;
	}

	private string TIMES_REVMOB_SHOWN_KEY = "timesRevMobShown";

	/// <summary>
	/// TimesRevMobShown is persisted under its key, while timesMoPubShown is only an in-memory
	/// field that starts at 0 on each run.
	/// </summary>
	[HideInInspector] public readonly int maxTimesRevMobShown = 20;
	[HideInInspector] public readonly int maxTimesMoPubShown = 20;
	[HideInInspector] public int timesMoPubShown = 0;

	public virtual int TimesRevMobShown {
		// The default argument of GetInt replaces the HasKey check used elsewhere; an absent key
		// reads as 0.
		get { return PlayerPrefs.GetInt(TIMES_REVMOB_SHOWN_KEY, 0); }
		set {
			PlayerPrefs.SetInt (TIMES_REVMOB_SHOWN_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	public virtual float PadSensitivity {
		get {
			// A cached value of 0 or less means nothing is cached. With no stored key, the getter
			// returns 1 and caches it without saving it. A stored value is cached, but if that
			// stored value is itself 0 or less, it is read again on every call.
			if (tempPadSensitivity <= 0) {
				if (PlayerPrefs.HasKey(PAD_SENSITIVITY_KEY)) {
					tempPadSensitivity = PlayerPrefs.GetFloat(PAD_SENSITIVITY_KEY);
				}
				else {
					tempPadSensitivity = 1;
					return tempPadSensitivity;
				}
			}
			return tempPadSensitivity;
		}
		set {
			// Updates the cache and the stored value together, so later reads are served from the
			// cache; for example, setting 0.5 makes the next get return 0.5 without touching
			// PlayerPrefs.
			tempPadSensitivity = value;
			PlayerPrefs.SetFloat (PAD_SENSITIVITY_KEY, tempPadSensitivity);
			PlayerPrefs.Save();
		}
	}

	[HideInInspector] public readonly float bannerAdDuration = 20;

	private string ARE_ADS_REMOVED_KEY = "areAdsRemoved";

	public virtual bool AreAdsRemoved {
		// Defaults to false, so ads stay on until the setter stores true.
		get { return PlayerPrefs.HasKey(ARE_ADS_REMOVED_KEY) && (PlayerPrefs.GetInt(ARE_ADS_REMOVED_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (ARE_ADS_REMOVED_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}

	//we use this instead of Debug.Log to to avoid sending strings to console
	//in Android / iOS Publication. That causes performance problems
	[System.NonSerialized]
	[HideInInspector]
	public static bool isDebugScheme = false;
	
	/// <summary>
	/// Each of these three helpers drops the message unless the static isDebugScheme is true, and
	/// it is false by default; SocialGame logs through them as well.
	/// </summary>
	public static void Log(System.Object message) {
		if(isDebugScheme)
			Debug.Log(message);
	}
	
	public static void LogWarning(System.Object message) {
		if(isDebugScheme)
			Debug.LogWarning(message);
	}
	
	public static void LogError(System.Object message) {
		if(isDebugScheme)
			Debug.LogError(message);
	}
}
