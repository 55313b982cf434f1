/*
 * Holds the state that the main menu's code shares and has no logic of its own.
 * MainMenuHost.LoadScene finds the public Texture and GUISkin fields by reflection and gives each
 * a blank object named after the field. A field's name is therefore what the printed screen shows
 * for that texture. Fields of other types keep their defaults until the menu's own code sets them.
 */
using UnityEngine;

/// <summary>
/// The rest of the main menu: its states, the rects computed from the screen, the hover flags, the
/// inspector's textures and skins, and the state of the ads and the classic mode sheet.
/// </summary>
public partial class MainMenuController {
	
	/// <summary>
	/// None is the enum's zero value, so a State field that is never assigned reads as None.
	/// </summary>
	public enum State { None, Main, Classic, Settings, Instructions, Transition }
	
	// The classic level chosen, read by the level scene that FadeOutSoundAndLoadLevel loads
	public static int level;
	
	// Textures
	public Texture backButtonTexture;
	public Texture backButtonPressedTexture;
	/// <summary>
	/// A new field of type Texture or GUISkin is picked up by the host's loop with no other change.
	/// A field of a subclass type is not, because the loop compares types exactly.
	/// </summary>
	public Texture classicModeButtonTexture;
	public Texture classicModePressedButtonTexture;
	public Texture classicModeButtonsStarNotAchievedTexture;
	public Texture classicModeButtonsStarAchievedTexture;
	public Texture classicModePageDotTexture;
	public Texture classicModePageDotSelectedTexture;
	
	// Skins
	public GUISkin menuOptionSkin;
	/// <summary>
	/// When GUI.skin is one of these, each label drawn records its name, so the field name shows as
	/// the label's skin on the printed screen.
	/// </summary>
	public GUISkin menuHoverOptionSkin;
	public GUISkin settingsKeySkin;
	public GUISkin settingsValueSkin;
	public GUISkin settingsValueHoverSkin;
	public GUISkin classicModeButtonsSkin;
	public GUISkin classicModeButtonsPressedSkin;
	public GUISkin InstructionsSkin;
	
	// Rects, computed from the screen in Awake
	[HideInInspector] public Rect titleRect;
	/// <summary>
	/// HideInInspector only keeps these out of the editor's inspector. LoadScene's reflection loop
	/// also passes them by, since it sets only Texture and GUISkin fields.
	/// </summary>
	[HideInInspector] public Rect webTitleRect;
	[HideInInspector] public Rect classicModeRect;
	[HideInInspector] public Rect endlessModeRect;
	[HideInInspector] public Rect tutorialRect;
	[HideInInspector] public Rect achievementsRect;
	[HideInInspector] public Rect scoresRect;
	[HideInInspector] public Rect settingsRect;
	[HideInInspector] public Rect removeAdsRect;
	[HideInInspector] public Rect otherAppsRect;
	[HideInInspector] public Rect restoreTransactionsRect;
	[HideInInspector] public Rect aldeniaMoreGamesRect;
	[HideInInspector] public Rect aldeniaScoreRect;
	
	[HideInInspector] public Rect settingsBloodKeyRect;
	[HideInInspector] public Rect settingsBloodValueRect;
	[HideInInspector] public Rect settingsAudioKeyRect;
	[HideInInspector] public Rect settingsAudioValueRect;
	[HideInInspector] public Rect settingsMusicKeyRect;
	[HideInInspector] public Rect settingsMusicValueRect;
	[HideInInspector] public Rect settingsLeftHandedKeyRect;
	[HideInInspector] public Rect settingsLeftHandedValueRect;
	[HideInInspector] public Rect settingsPadSensitivityKeyRect;
	[HideInInspector] public Rect settingsPadSensitivityValueRect;
	[HideInInspector] public Rect settingsBeginnerModeKeyRect;
	[HideInInspector] public Rect settingsBeginnerModeValueRect;
	[HideInInspector] public Rect settingsCreditsRect;
	
	// A finger on a button highlights it
	[HideInInspector] public bool isClassicModeButtonHover;
	[HideInInspector] public bool isEndlessModeButtonHover;
	[HideInInspector] public bool isTutorialButtonHover;
	[HideInInspector] public bool isAchievementsButtonHover;
	[HideInInspector] public bool isScoresButtonHover;
	[HideInInspector] public bool isOptionsButtonHover;
	[HideInInspector] public bool isOtherAppsButtonHover;
	[HideInInspector] public bool isRestoreTransactionsButtonHover;
	[HideInInspector] public bool isRemoveAdsButtonHover;
	[HideInInspector] public bool isAldeniaMoreGamesButtonHover;
	[HideInInspector] public bool isAldeniaScoreButtonHover;
	[HideInInspector] public bool isClassicModeBackButtonHover;
	[HideInInspector] public bool isInstructionsModeBackButtonHover;
	/// <summary>
	/// Pad sensitivity has key and value rects above but no hover flag here.
	/// </summary>
	[HideInInspector] public bool isSettingsBloodOptionHover;
	[HideInInspector] public bool isSettingsAudioOptionHover;
	[HideInInspector] public bool isSettingsMusicOptionHover;
	[HideInInspector] public bool isSettingsLeftHandedOptionHover;
	[HideInInspector] public bool isSettingsBeginnerModeOptionHover;
	[HideInInspector] public bool isSettingsCreditsHover;
	
	// Ads
	[HideInInspector] public AndroidJavaObject appnextContext;
	/// <summary>
	/// RevMob.Start, which returns such an object, looks up its app id under "Android" or "IOS"
	/// according to Application.platform. A dictionary without that key throws
	/// KeyNotFoundException.
	/// </summary>
	[HideInInspector] public RevMob revmob;
	[HideInInspector] public bool hasAdBeenShown;
	
	// Classic mode scrolling and transitions
	[HideInInspector] public float classicModeScrollVelocity;
	[HideInInspector] public float classicModeTimeTouchPhaseEnded;
	[HideInInspector] public float classicModeButtonsDisabledTime;
	[HideInInspector] public float transitionTimestamp;
}
