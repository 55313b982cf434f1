/*
 * Handles the social-platform side of the game. When an authentication result arrives,
 * ProcessAuthentication asks Unity's Social API for the player's achievements, and the completion
 * callback ProcessLoadedAchievements logs how many came back and then reports full progress for
 * one achievement. Like GeneralSettings, it is reached through one lazily created shared object.
 * It also exposes some PlayerPrefs-backed values whose key strings match those in GeneralSettings,
 * so both classes read and write the same stored entries.
 */
using UnityEngine;
using Boo.Lang;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class SocialGame
{
	[System.NonSerialized]
	static SocialGame instance = null;
	
	private bool HAS_SHOOTER_ACH = false;
	
	//our PlayerPrefs keys constants to avoid mistakes
	private string BLOOD_KEY = "redBlood";
	private string ENDLESSSCORE_KEY = "endlessScore";
	private string ENDLESSTIME_KEY = "endlessTime";
	private string TOTALTIME_KEY = "totalTime";
	private string REACHEDLEVEL_KEY = "reachedLevel";

	private SocialGame()
	{
	}
	
	/// <summary>
	/// Creates the single object on the first call; the private constructor leaves this as the only
	/// way to get one.
	/// </summary>
	public static SocialGame GetInstance()
	{
		if(instance == null)
		{
			instance = new SocialGame();
		}
		return instance;
	}

	public virtual void ProcessAuthentication (bool success) {
		// Only a successful result leads on to the achievement load; a failure is logged and
		// nothing is retried.
		if (success) {
			GeneralSettings.Log("Authenticated, checking achievements");
			
			// Request loaded achievements, and register a callback for processing them
			Social.LoadAchievements(ProcessLoadedAchievements);
		} else {
			GeneralSettings.Log("Failed to authenticate");
		}
	}
	
	// This function gets called when the LoadAchievement call completes
	public virtual void ProcessLoadedAchievements (IAchievement[] achievements) {
		// Reads achievements.Length first, so a null array would throw here before anything is
		// reported. The progress report below runs whether or not any achievements came back.
		if (achievements.Length == 0) {
			GeneralSettings.Log("Error: no achievements found");
		}
		else {
			GeneralSettings.Log("Got " + achievements.Length + " achievements");
		}
		
		// A progress of 100.0f marks the achievement as fully completed; the callback only logs
		// whether the platform accepted the report.
		Social.ReportProgress("Achievement01", 100.0f, (bool result) => {
			if (result) {
				GeneralSettings.Log("Successfully reported achievement progress");
			}
			else {
				GeneralSettings.Log("Failed to report achievement");
			}
		});
	}
	
	private bool HasShooterAchievement {
		get { return false; }
	}
	
	public virtual bool IsRedBloodEnabled {
		get { return ((PlayerPrefs.HasKey(BLOOD_KEY) == false) || PlayerPrefs.GetInt(BLOOD_KEY) == 1); }
		set { 
			int valueInt = (value == false) ? 0 : 1;
			PlayerPrefs.SetInt (BLOOD_KEY, valueInt);
			PlayerPrefs.Save();
		}
	}
	
	public virtual int EndlessHighscore {
		get {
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
	
	public virtual int TotalTimePlayed {
		get {
			return (PlayerPrefs.HasKey(TOTALTIME_KEY) == false)?0:PlayerPrefs.GetInt(TOTALTIME_KEY);
		}
		set {
			PlayerPrefs.SetInt (TOTALTIME_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	public virtual int MaxLevelReached {
		get {
			// Unlike the other getters here, an absent key reads as 1, so level 1 counts as
			// reached on a fresh install.
			return (PlayerPrefs.HasKey(REACHEDLEVEL_KEY) == false)?1:PlayerPrefs.GetInt(REACHEDLEVEL_KEY);
		}
		set {
			PlayerPrefs.SetInt (REACHEDLEVEL_KEY, value);
			PlayerPrefs.Save();
		}
	}
}
