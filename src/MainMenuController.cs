/*
 * Runs the game's touch-driven main menu as a small state machine: Update reads touches, changes
 * settings or starts a transition, and OnGUI draws the title and then the current sheet with the
 * immediate-mode GUI. Awake does the one-time setup: platform services, quality level, localized
 * labels from L18n, fonts and most fixed Rects. Those Rects come from screen fractions, and each
 * menu entry is placed below the one before it. StartTransition and the Transition branch of
 * DrawGUI cross-fade between the Main, Classic, Settings and Instructions sheets, and no sheet
 * takes input until the fade ends. The Classic sheet fills the static ClassicLevelButton state and
 * pages through levels with a swipe handler, billing events unlock ad removal, and
 * FadeOutSoundAndLoadLevel sets static mode flags before it loads a game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class MainMenuController : MonoBehaviour {
	
	/// <summary>
	/// Plays the tap sound for menu choices; Awake and ToggleAudioSetting set its mute flag from
	/// the audio effects setting.
	/// </summary>
	public AudioSource shellSound;
	/// <summary>
	/// FadeOutSoundAndLoadLevel fades this source to silence before it loads a scene.
	/// </summary>
	public AudioSource bgMusic;
	/// <summary>
	/// Instantiated once in Awake; its GA component is configured there and stored on the shared
	/// settings.
	/// </summary>
	public GameObject gameAnalyticsPrefab;
	
	/// <summary>
	/// The static title covers the top titleHeight fraction of the screen, and the web title tile
	/// scrolls left behind it at webTitleSpeed screen widths per second.
	/// </summary>
	public Texture titleImage;
	public Texture webTitleImage;
	public float titleHeight = 0.4f;
	public float webTitleSpeed = 0.1f;
	public float webTitleHeight = 0.35f;
	/// <summary>
	/// Seconds a cross-fade between sheets lasts; DrawGUI also divides by it to get the fade
	/// percentage.
	/// </summary>
	public float transitionDelay = 0.4f;
	
	/// <summary>
	/// The layout values below are fractions of Screen.width or Screen.height; the IPhone variants
	/// are used when settings.IsTabletOrDesktopComputer is false.
	/// </summary>
	public float classicModeTopMargin = 0.5f;
	public float classicModeIPhoneTopMargin = 0.5f;
	public float classicModeLeftMargin = 0.5f;
	public float classicModeHeight = 0.1f;
	
	public float endlessModeTopMargin = 0.01f;
	public float endlessModeIPhoneTopMargin = 0.01f;
	
	public float tutorialModeTopMargin = 0.01f;
	public float tutorialModeIPhoneTopMargin = 0.01f;
	
	public float achievementsTopMargin = 0.01f;
	public float achievementsIPhoneTopMargin = 0.01f;
	
	public float scoresTopMargin = 0.01f;
	public float scoresIPhoneTopMargin = 0.01f;
	
	public float optionsTopMargin = 0.01f;
	public float optionsIPhoneTopMargin = 0.01f;
	
	public float aldeniaMoreGamesTopMargin = 0.01f;
	public float aldeniaMoreGamesIPhoneTopMargin = 0.01f;
	
	public float aldeniaScoreTopMargin = 0.01f;
	public float aldeniaScoreIPhoneTopMargin = 0.01f;
	
	/// <summary>
	/// For these bottom-anchored entries the TopMargin marks where the entry's bottom edge lands,
	/// because the Compute methods subtract the entry height from it.
	/// </summary>
	public float otherAppsLeftMargin = 0.01f;
	public float otherAppsTopMargin = 0.99f;
	
	public float removeAdsLeftMargin = 0.01f;
	public float removeAdsTopMargin = 0.99f;
	
	public float restoreTransactionsLeftMargin = 0.01f;
	public float restoreTransactionsTopMargin = 0.99f;
	
	/// <summary>
	/// StartClassicModeSheet copies these into ClassicLevelButton's static fields;
	/// ComputeClassicModeBackRect scales the button size by Screen.height and the padding by
	/// Screen.width.
	/// </summary>
	public float classicModeButtonSize = 0.15f;
	public float classicModeButtonsMarginTop = 0.25f;
	public float classicModeButtonsMarginLeft = 0.2f;
	public float classicModeButtonsPadding = 0.05f;
	/// <summary>
	/// Buttons per row; a page holds three rows, so with 4 per row each page shows 12 levels.
	/// </summary>
	public int classicModeButtonsRowItems = 4;
	
	public float classicModeButtonsStarSize = 0.15f;
	public float classicModeButtonsStarTopMargin = 0.25f;
	public float classicModeButtonsStarLeftMargin = 0.2f;
	public float classicModeButtonsStarPadding = 0.05f;
	
	/// <summary>
	/// Seconds over which leftover swipe velocity decays to zero in UpdateClassicModeButtonsSwipe.
	/// </summary>
	public float classicModeInertiaDuration = 0.5f;
	/// <summary>
	/// Horizontal scroll of the level grid in pixels. It is kept between 0 (first page) and minus
	/// the last page index times Screen.width, and it is copied into
	/// ClassicLevelButton.scrollPosition on each Classic update.
	/// </summary>
	public Vector2 classicModeScrollPosition = Vector2.zero;
	/// <summary>
	/// Speed, in pixels per second, of the snap to a page after the finger lifts.
	/// </summary>
	public int classicModeScrollGoalVelocity = 20;
	
	public float classicModePageDotSize = 0.5f;
	public float classicModePageDotTopMargin = 0.25f;
	public float classicModePageDotLeftMargin = 0.2f;
	public float classicModePageDotPadding = 0.05f;
	
	/// <summary>
	/// Release velocity, in pixels per second, above which a swipe turns the page instead of
	/// snapping back.
	/// </summary>
	public int classicModeSwipeVelocityTrigger = 180;
	
	public float settingsHeight = 0.1f;
	public float settingsKeyWidth = 0.2f;
	public float settingsMarginRight = 0.1f;
	public float settingsMarginTop = 0.25f;
	public float settingsValueWidth = 0.2f;
	public float settingsVerticalPadding = 0.05f;
	/// <summary>
	/// Back button anchor: x is a fraction of the width from the left edge, and y is a fraction of
	/// the height measured up from the bottom edge.
	/// </summary>
	public Vector2 settingsBackIPhonePosition = new Vector2(0.1f, 0.1f);
	public float settingsIPhoneVerticalPadding = 0.08f;
	
	/// <summary>
	/// Offsets applied in Awake that shift and resize the pad sensitivity slider inside its value
	/// cell.
	/// </summary>
	public float settingsPadSensitivitySliderLeftMargin = 0.01f;
	public float settingsPadSensitivitySliderTopMargin = 0.01f;
	public float settingsPadSensitivitySliderWidthAdjustment = -0.01f;
	
	/// <summary>
	/// Shared settings object. Layout choices read it; the toggles, billing events, ad bookkeeping
	/// and OnDestroy write to it.
	/// </summary>
	public GeneralSettings settings = GeneralSettings.GetInstance();
	
	/// <summary>
	/// Starts in Transition from None to Main, so the first frames fade the main sheet in from
	/// nothing, timed from the timestamp set in Awake.
	/// </summary>
	public State currentState = State.Transition;
	public State fromState = State.None;
	public State toState = State.Main;

	
	/// <summary>
	/// Filled from L18n in Awake and drawn by the Draw methods.
	/// </summary>
	public string classicModeText;
	public string endlessModeText;
	public string tutorialModeText;
	public string achievementsText;
	public string scoresText;
	public string optionsText;
	public string otherAppsText;
	public string removeAdsText;
	public string restoreTransactionsText;
	public string aldeniaMoreGamesText;
	public string aldeniaScoreText;
	public string InstructionsText;
	public string InstructionsText2;
	
	// Classic mode
	public List<ClassicLevelButton> classicModeButtons = new List<ClassicLevelButton>();
	/// <summary>
	/// One rect per level page, built by StartClassicModeSheet and drawn as page indicator dots.
	/// </summary>
	public List<Rect> classicModePageDotRects = new List<Rect>();
	
	
	/// Settings
	public string settingsOnText;
	public string settingsOffText;
	
	public string settingsRedBloodText;
	public string settingsGreenBloodText;
	public string settingsBloodText;
	
	public string settingsAudioText;
	public string settingsMusicText;
	public string settingsLeftHandedText;
	public string settingsPadSensitivityText;
	public string settingsBeginnerModeText;
	
	public string settingsCreditsText;
	
	// Tweakable properties of the screen
	public string settingsBloodValue;
	public string settingsAudioValue;
	public string settingsMusicValue;
	public string settingsLeftHandedValue;
	/// <summary>
	/// Driven by the settings slider between 0.5 and 1.5; Awake loads it and OnDestroy writes it
	/// back to settings.PadSensitivity, and nothing else writes it back.
	/// </summary>
	public float settingsPadSensitivityValue = 0.1f;
	public string settingsBeginnerModeValue;
	
	// i18n
	public L18n l18n;
	public FontManager fonts;
	public bool isTutorialDone; // true when the player has completed the tutorial
	/// <summary>
	/// Product ids queried once billing is supported; the remove-ads purchase buys skus[0].
	/// </summary>
	public string[] skus = new string[] { "removeads" };

	/// <summary>
	/// Order matters here. L18n and FontManager are fetched before the strings and skins use them,
	/// and the rects are computed top-down because each menu rect is built from the one above it.
	/// </summary>
	public void Awake() {
		// Gets the current Android activity so the Java plugin object can be built with it; the
		// same object is handed to StatusController for use elsewhere.
		var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var activity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
 		appnextContext = new AndroidJavaObject("com.appnext.appnextsdk.AppnextUnityPlugin", activity);
 		appnextContext.Call("setAppID", "YOUR_APPNEXT_APP_ID");
 		StatusController.appnext = appnextContext;
		
		GoogleIAB.enableLogging(false);
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
		
		// Lock timeScale
		Time.timeScale = 1.0f;

		// Drops any unsaved pad sensitivity change before the stored value is copied into the
		// slider.
		settings.ResetTempPadSensitivity();
		settingsPadSensitivityValue = settings.PadSensitivity;
		
		// Set up the screen.
		audio.mute = settings.IsMusicEnabled ? false : true;
		shellSound.mute = settings.IsAudioEnabled ? false : true;
		
		// Read once; while it is false, the classic and endless entries stay dimmed and ignore
		// taps.
		isTutorialDone = settings.IsTutorialDone;
		
		l18n = GetComponent(typeof(L18n)) as L18n;
	
		// Quickfix to trigger session start on Game Analytics (before LoadLevel)
		GameObject gameAnalyticsObject = Instantiate(gameAnalyticsPrefab, transform.position, transform.rotation) as GameObject;		
		// The analytics component takes its key, secret and build string from settings before
		// Activate is called.
		GA gameAnalyticsScript = (GA)gameAnalyticsObject.GetComponent(typeof(GA));
		settings.gameAnalyticsScript = gameAnalyticsScript;
		gameAnalyticsScript.PublicKey = settings.GameAnalyticsGameKey;
		gameAnalyticsScript.PrivateKey = settings.GameAnalyticsSecretKey;
		gameAnalyticsScript.Build = settings.Version;
		gameAnalyticsScript.IncludeSystemSpecs = true;
		gameAnalyticsScript.ArchiveData = true;
		gameAnalyticsScript.Activate();
		
		// Selects the quality level named "Simple", then on old devices the one named "Super
		// simple", which overrides it; if no name matches, the current level stays.
		string[] names = QualitySettings.names;
		int i;
		for (i=0; i<names.Length; i++) {
			if (names[i] == "Simple") QualitySettings.SetQualityLevel(i, true);
		}
		
		// Set a different quality for old devices
		if (settings.IsOldDevice)	{
			for (i=0; i<names.Length; i++) {
				if (names[i] == "Super simple") QualitySettings.SetQualityLevel(i, true);
			}
		}
		
		// Adunion is initialized only on Android with settings.chineseVersion set; the same test
		// guards each Adunion call in this class.
		if (Application.platform == RuntimePlatform.Android && settings.chineseVersion)
			AdunionIns.Instance.InitAdunionInsCs();
		
		// Tapgage initial setup/query (publisher ID, interstitial ad slot ID)
        TapgageAndroid.Init( settings.TapgageAppID, settings.TapgageInterstitialAdSlotId );		
		
		// Prepare the various sheets
		// Classic Mode
		ClassicLevelButton.allButtonsEnabled = false;
		
		//Revmob
		revmob = RevMob.Start(settings.revMobAppIDs);
		
		// Text 
		classicModeText = l18n.Get("Classic Mode");
		endlessModeText = l18n.Get("Endless Mode");
		tutorialModeText = l18n.Get("Tutorial");
		achievementsText = l18n.Get("Achievements");
		scoresText = l18n.Get("Scores");
		optionsText = l18n.Get("Settings & Info");
		InstructionsText2 = l18n.Get("Instructions");
		otherAppsText = l18n.Get("Other apps");
		removeAdsText = l18n.Get("REMOVE ADS!");
		restoreTransactionsText = l18n.Get("Restore purchases");
		aldeniaMoreGamesText = l18n.Get("More games");
		aldeniaScoreText = l18n.Get("Ratings");
		
		settingsOnText = l18n.Get("On");
		settingsOffText = l18n.Get("Off");
		settingsRedBloodText = l18n.Get("Normal");
		settingsGreenBloodText = l18n.Get("Green");
         
		settingsBloodText = l18n.Get("Blood :");
		// The sentences are separated by commas, and DrawInstructionsSheet splits on commas and
		// reads four pieces, so a translation must keep at least three commas.
		InstructionsText = l18n.Get("Thanks for playing StormGunner., Please use the ASWD keys to move yourself., " +
							 "Point your enemies with the mouse and tap spacebar, or click the mouse to shoot., " +
							 "Have fun!");
		settingsAudioText = l18n.Get("Audio Effects :");
		settingsMusicText = l18n.Get("Music :");
		settingsLeftHandedText = l18n.Get("Left-handed mode :");
		settingsPadSensitivityText = l18n.Get("Pad Sensitivity :");
		settingsBeginnerModeText = l18n.Get("Beginner mode :");
		
		settingsCreditsText = l18n.Get("Credits");
		
		// Settings
		settingsBloodValue = settingsRedBloodText;
		// Defaults only; UpdateSettingsValueStrings overwrites them from the stored settings later
		// in this method.
		settingsAudioValue = settingsOnText;
		settingsMusicValue = settingsOnText;
		settingsLeftHandedValue = settingsOffText;
		settingsBeginnerModeValue = settingsOffText;
		
		fonts = GetComponent(typeof(FontManager)) as FontManager;
		// All menu and settings skins share the big font from FontManager.
		menuOptionSkin.label.font = fonts.bigFont;
		menuHoverOptionSkin.label.font = fonts.bigFont;
		settingsKeySkin.label.font = fonts.bigFont;
		settingsValueSkin.label.font = fonts.bigFont;
		settingsValueHoverSkin.label.font = fonts.bigFont;
						
		// Prepare the rects
		titleRect = ComputeTitleRect();
		webTitleRect = ComputeWebTitleRect();
		
		// Each later entry is placed under an earlier rect, so classicModeRect must come first and
		// settingsRect must come before the two Aldenia rects.
		classicModeRect = ComputeClassicModeRect();
		endlessModeRect = ComputeEndlessModeRect();
		tutorialRect = ComputeTutorialRect();
		achievementsRect = ComputeAchievementsRect();
		scoresRect = ComputeScoresRect();
		settingsRect = ComputeSettingsRect();
		removeAdsRect = ComputeRemoveAdsRect();
		aldeniaMoreGamesRect = ComputeAldeniaMoreGamesRect();
		aldeniaScoreRect = ComputeAldeniaScoreRect();
		
		// Positions 1 to 6 are settings rows and 7 is the credits entry; each key rect sits
		// directly left of its value rect.
		settingsBloodKeyRect = ComputeSettingsKeyOption(1) ; settingsBloodValueRect = ComputeSettingsValueOption(1);
		settingsAudioKeyRect = ComputeSettingsKeyOption(2) ; settingsAudioValueRect = ComputeSettingsValueOption(2);
		settingsMusicKeyRect = ComputeSettingsKeyOption(3) ; settingsMusicValueRect = ComputeSettingsValueOption(3);
		settingsLeftHandedKeyRect = ComputeSettingsKeyOption(4) ; settingsLeftHandedValueRect = ComputeSettingsValueOption(4);
		settingsPadSensitivityKeyRect = ComputeSettingsKeyOption(5) ; settingsPadSensitivityValueRect = ComputeSettingsValueOption(5);
		// The slider reuses row 5's value cell, moved by fractions of the screen size.
		settingsPadSensitivityValueRect.x += settingsPadSensitivitySliderLeftMargin * Screen.width;
		settingsPadSensitivityValueRect.y += settingsPadSensitivitySliderTopMargin * Screen.height;
		settingsPadSensitivityValueRect.width += settingsPadSensitivitySliderWidthAdjustment * Screen.width;
		settingsBeginnerModeKeyRect = ComputeSettingsKeyOption(6) ; settingsBeginnerModeValueRect = ComputeSettingsValueOption(6);
		settingsCreditsRect = ComputeSettingsValueOption(7);
		
		// Replaces the default value strings with the stored settings.
		UpdateSettingsValueStrings();
		// Starts the initial fade from None to Main.
		transitionTimestamp = Time.time;		
		// Builds the level buttons and page dots once, here; each call appends to the two lists,
		// so the Classic sheet reuses them every time it opens.
		StartClassicModeSheet();
		
		// Signs in to the platform social service; the result is only logged.
		Social.localUser.Authenticate ((bool success) => {
		    if (!success)
		        GeneralSettings.Log ("Failed to auth");
		    else
		        GeneralSettings.Log ("Auth ok");
		});		
	}
	
	/// <summary>
	/// Subscribes while enabled; OnDisable removes the same nine handlers, so a disabled menu
	/// receives no billing callbacks.
	/// </summary>
	public void OnEnable() {
		// Listen to all billing events
		GoogleIABManager.billingSupportedEvent += OnBillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += OnPurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += OnPurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedEvent;
	}
	
	public void OnDisable() {
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= OnBillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= OnPurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailedEvent;
	}

	/// <summary>
	/// Once billing is available, the inventory query for skus starts; its success is what lets a
	/// waiting purchase go ahead in Update.
	/// </summary>
	public void OnBillingSupportedEvent() {
		GeneralSettings.Log("OnBillingSupportedEvent");
		GoogleIAB.queryInventory(skus);
	}
	
	public void OnBillingNotSupportedEvent(string error) {
		GeneralSettings.Log("OnBillingNotSupportedEvent");
	}
	
	/// <summary>
	/// Set by a remove-ads tap. Update starts the purchase once obtainedInventory is non-null and
	/// clears this flag, so each tap requests one purchase.
	/// </summary>
	public bool isWaitingToBuy;
	public List<GooglePurchase> obtainedPurchases;
	public List<GoogleSkuInfo> obtainedInventory;
	
	/// <summary>
	/// Marks ads as removed when the owned purchases include "removeads", which restores the unlock
	/// on each launch; this handler never sets it back to false.
	/// </summary>
	public void OnQueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> inventory) {
		GeneralSettings.Log("OnQueryInventorySucceededEvent");
		obtainedPurchases = purchases;
		obtainedInventory = inventory;
		
		GeneralSettings.Log("purchases.Count: " + purchases.Count + ", inventory.Count: " + inventory.Count);
		foreach (GooglePurchase purchase in purchases) {
			GeneralSettings.Log("purchase.productId: " + purchase.productId);
			if (purchase.productId == "removeads")
				settings.AreAdsRemoved = true;			
		}

		foreach (GoogleSkuInfo skuInfo in inventory) {
			GeneralSettings.Log("skuInfo.productId: " + skuInfo.productId);
		}
	}

	public void OnQueryInventoryFailedEvent(string error) {
		GeneralSettings.Log("OnQueryInventoryFailedEvent");
	}
	
	public void OnPurchaseCompleteAwaitingVerificationEvent(string text1, string text2) {
		GeneralSettings.Log("OnPurchaseCompleteAwaitingVerificationEvent");
	}
	
	/// <summary>
	/// A completed purchase of the same product unlocks ad removal at once.
	/// </summary>
	public void OnPurchaseSucceededEvent(GooglePurchase purchase) {
		GeneralSettings.Log("OnPurchaseSucceededEvent");
		
		if (purchase.productId == "removeads")
			settings.AreAdsRemoved = true;		
	}

	public void OnPurchaseFailedEvent(string error) {
		GeneralSettings.Log("OnPurchaseFailedEvent");
	}
	
	public void OnConsumePurchaseSucceededEvent(GooglePurchase purchase) {
		GeneralSettings.Log("OnConsumePurchaseSucceededEvent");
	}

	public void OnConsumePurchaseFailedEvent(string error) {
		GeneralSettings.Log("OnConsumePurchaseFailedEvent");
	}	

	public void Start() {		
		// Counts launches in settings; the download-source analytics event is sent only when the
		// count reaches 1.
		int numLaunches = settings.TotalLaunches;
		numLaunches++;
		settings.TotalLaunches = numLaunches;
		if (numLaunches == 1) GA_Design.NewEvent("DownloadedFrom:GooglePlay");
				
		// On that Android build a full-screen Adunion ad is requested at every start, whatever the
		// rules below decide.
		if (Application.platform == RuntimePlatform.Android && settings.chineseVersion) 
			AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
		
		// Show ad
		if (!settings.AreAdsRemoved && numLaunches > 1 && Time.time < 120  && settings.shouldShowRevMobAd) {
			// Reached only when ads are not removed, this is not the first launch, less than 120
			// seconds have passed since the game started and the settings flag is set. This check
			// also needs either no ad yet (timestamp 0) or TimeBetweenAds seconds since the last
			// one; clearing the flag and stamping the time stop later menu loads from repeating
			// it.
			if (settings.timeWhenAdLastShown == 0 || Time.time > settings.timeWhenAdLastShown + settings.TimeBetweenAds) {
				settings.shouldShowRevMobAd = false;
				settings.timeWhenAdLastShown = Time.time;
				
				if (Application.platform == RuntimePlatform.Android && settings.chineseVersion) {
					// The Adunion full screen ad was shown at the top of Start
				} else {
					// Random.Range with int bounds excludes the maximum, so randomStart is 0 or 1,
					// and each value picks one network if it is under its cap. If the picked
					// network has reached its cap, the bubble ad is shown instead.
					int randomStart = Random.Range(0,2);
					if (randomStart == 0 && settings.TimesRevMobShown<settings.maxTimesRevMobShown){
                        revmob.ShowFullscreen();
                        settings.TimesRevMobShown = settings.TimesRevMobShown+1;
					}else if (randomStart == 1 && settings.maxTimesMoPubShown>settings.timesMoPubShown) {
						settings.timesMoPubShown = settings.timesMoPubShown+1;
    	                MoPubMultiPlatformManager.RequestInterstitialAd( MoPubMultiPlatformEventListener.MoPubFullscreenAdUnitId, string.Empty );
					}else if (!settings.AreAdsRemoved){
                        appnextContext.Call("showBubble");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Saves the slider value when the menu is destroyed and closes the banner only if Update
	/// showed one.
	/// </summary>
	public void OnDestroy() {
		settings.PadSensitivity = settingsPadSensitivityValue;
		if (Application.platform == RuntimePlatform.Android && settings.chineseVersion && hasAdBeenShown)
				AdunionIns.Instance.CloseBannerAdCs();
	}
	
	/// <summary>
	/// Resets the banner flag and tears down the Adunion ads on that Android build.
	/// </summary>
	public void OnApplicationQuit() {
	if (Application.platform == RuntimePlatform.Android && settings.chineseVersion) {
			hasAdBeenShown = false;
			AdunionIns.Instance.DestroyAdsCs();
		}
	}
	
	/// <summary>
	/// Full-width band from the top edge; titleHeight 0.4 on a 1000 px tall screen gives 400 px.
	/// </summary>
	public Rect ComputeTitleRect() {
		return new Rect(0, 0, Screen.width, Screen.height * titleHeight);
	}

	public Rect ComputeWebTitleRect() {
		return new Rect(0, 0, Screen.width, Screen.height * webTitleHeight);
	}

	/// <summary>
	/// The Classic, Settings and Instructions sheets all draw their back button here; the pressed
	/// texture follows isClassicModeBackButtonHover, which only the Classic and Settings updates
	/// set.
	/// </summary>
	public void DrawBackButton(Rect rect) {
		Texture backTexture = isClassicModeBackButtonHover ? backButtonPressedTexture : backButtonTexture;
		GUI.DrawTexture(rect, backTexture);
	}

	/// Classic mode
	public void StartClassicModeSheet() {	
		// Pushes skins, textures and layout into ClassicLevelButton's static fields and registers
		// this controller with it before the buttons are created.
		classicModeButtonsSkin.label.font = fonts.bigFont;
		classicModeButtonsPressedSkin.label.font = fonts.bigFont;
	
		ClassicLevelButton.defaultTexture = classicModeButtonTexture;
		ClassicLevelButton.pressedTexture = classicModePressedButtonTexture;
		ClassicLevelButton.defaultSkin = classicModeButtonsSkin;
		ClassicLevelButton.pressedSkin = classicModeButtonsPressedSkin;
		ClassicLevelButton.buttonSize = classicModeButtonSize;
		ClassicLevelButton.leftMargin = classicModeButtonsMarginLeft;
		// The top margin is scaled by 1.15 here, while ComputeClassicModeBackRect scales the same
		// margin by 1.1752, so changing one factor does not move the other.
		ClassicLevelButton.topMargin = classicModeButtonsMarginTop * 1.15f;
		ClassicLevelButton.padding = classicModeButtonsPadding;
		ClassicLevelButton.rowItems = classicModeButtonsRowItems;
		
		ClassicLevelButton.starNotAchievedTexture = classicModeButtonsStarNotAchievedTexture;
		ClassicLevelButton.starAchievedTexture = classicModeButtonsStarAchievedTexture;
		ClassicLevelButton.starSize = classicModeButtonsStarSize;
		ClassicLevelButton.starTopMargin = classicModeButtonsStarTopMargin;
		ClassicLevelButton.starLeftMargin = classicModeButtonsStarLeftMargin;
		ClassicLevelButton.starPadding = classicModeButtonsStarPadding;
		
		ClassicLevelButton.mainMenuController = this;
		
		// One button per level, numbered from 1 to TotalNumberOfLevels.
		int i;
		for (i=1; i<=settings.TotalNumberOfLevels; i++) classicModeButtons.Add(new ClassicLevelButton(i));
		
		// Prepare page-dots rects
		float pageDotSize = Screen.height * classicModePageDotSize;
		// Dot size comes from Screen.height for both sides, so the dots stay square. Each later
		// dot shifts right by classicModePageDotPadding screen widths, and all of them share one
		// row at the top margin plus one dot size.
		float pageDotLeftMargin = classicModePageDotLeftMargin * Screen.width;
		float pageDotTopMargin = classicModePageDotTopMargin * Screen.height;
		// Integer division that rounds up over three rows of classicModeButtonsRowItems: 20 levels
		// at 4 per row give 19 / 12 + 1 = 2 pages, and exactly 12 levels give 1.
		int pagesCount = (settings.TotalNumberOfLevels - 1) / (classicModeButtonsRowItems * 3) + 1;
		for (i=0; i<pagesCount; i++) {
			float pdrX = pageDotLeftMargin + i * classicModePageDotPadding * Screen.width;
			float pdrY = pageDotTopMargin + pageDotSize;
			classicModePageDotRects.Add(new Rect(pdrX, pdrY, pageDotSize, pageDotSize));
		}
	}
	
	/// <summary>
	/// Anchors the main menu column: x comes from the left margin, the width reaches the right
	/// screen edge, and the other menu entries reuse its x, width and height. Tablets and desktops
	/// scale the top margin by 1.2 and phones by 1.13; on a 1000 px tall tablet, margin 0.5 gives y
	/// = 600.
	/// </summary>
	public Rect ComputeClassicModeRect() {
		float y;
		if (settings.IsTabletOrDesktopComputer)
			y = classicModeTopMargin * Screen.height * 1.2f;
		else
			y = classicModeIPhoneTopMargin * Screen.height * 1.13f;
		var x = classicModeLeftMargin * Screen.width;
	 	var width = Screen.width - x;
	 	float height = classicModeHeight * Screen.height * 1.13f;
	 	return new Rect(x, y, width, height);
	}
	
	/// <summary>
	/// Puts the back button one button plus padding left of the first grid column and two rows plus
	/// two paddings below the grid top. Adding the scroll x makes it slide away with the first
	/// page.
	/// </summary>
	public Rect ComputeClassicModeBackRect() {
		float x = classicModeButtonsMarginLeft * Screen.width;
		float y = classicModeButtonsMarginTop * Screen.height * 1.1752f;
		float padding = classicModeButtonsPadding * Screen.width;
		float buttonSize = classicModeButtonSize * Screen.height;
		float newX = x - padding - buttonSize + classicModeScrollPosition.x;
		float newY = y + padding*2 + buttonSize*2;
		return new Rect(newX, newY, buttonSize, buttonSize);
	}
	
	/// <summary>
	/// Before the tutorial is done, the label alpha is capped at 0.4; the previous skin and alpha
	/// are restored afterwards, so later draws and the transition fade keep their own alpha.
	/// </summary>
	public void DrawClassicModeButton() {
		GUISkin oldSkin = GUI.skin;
		float oldColorAlpha = GUI.color.a;
		float newColorAlpha = isTutorialDone ? oldColorAlpha : Mathf.Min(0.4f, oldColorAlpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, newColorAlpha);
		
		GUI.skin = isClassicModeButtonHover ? menuHoverOptionSkin : menuOptionSkin;
		GUI.Label(classicModeRect, classicModeText);
		
		GUI.skin = oldSkin;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldColorAlpha);
	}
	
	/// <summary>
	/// Sits under classicModeRect with a margin and copies its x, width and height; the tutorial,
	/// achievements and scores entries chain the same way off their predecessor.
	/// </summary>
	public Rect ComputeEndlessModeRect() {
		float endlessModeY;
		if (settings.IsTabletOrDesktopComputer)
			endlessModeY = classicModeRect.y + classicModeRect.height + endlessModeTopMargin * Screen.height;
		else	
			endlessModeY = classicModeRect.y + classicModeRect.height + endlessModeIPhoneTopMargin * Screen.height;
			
		return new Rect(classicModeRect.x, endlessModeY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawEndlessModeButton() {
		GUISkin oldSkin = GUI.skin;
		float oldColorAlpha = GUI.color.a;
		float newColorAlpha = isTutorialDone ? oldColorAlpha : Mathf.Min(0.4f, oldColorAlpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, newColorAlpha);
		
		GUI.skin = isEndlessModeButtonHover ? menuHoverOptionSkin : menuOptionSkin;
		GUI.Label(endlessModeRect, endlessModeText);
		
		GUI.skin = oldSkin;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldColorAlpha);
	}

	public Rect ComputeTutorialRect() {
		float tutorialModeY; 
		if (settings.IsTabletOrDesktopComputer)
			tutorialModeY = endlessModeRect.y + endlessModeRect.height + tutorialModeTopMargin * Screen.height;
		else	
			tutorialModeY = endlessModeRect.y + endlessModeRect.height + tutorialModeIPhoneTopMargin * Screen.height;
		
		return new Rect(classicModeRect.x, tutorialModeY, classicModeRect.width, classicModeRect.height);
	}

	public void DrawTutorialButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isTutorialButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(tutorialRect, tutorialModeText);
		GUI.skin = oldSkin;
	}
	
	public Rect ComputeAchievementsRect() {
		float achievementsY;
		if (settings.IsTabletOrDesktopComputer)
			achievementsY = tutorialRect.y + tutorialRect.height + achievementsTopMargin * Screen.height;
		else	
			achievementsY = tutorialRect.y + tutorialRect.height + achievementsIPhoneTopMargin * Screen.height;
		
		return new Rect(classicModeRect.x, achievementsY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawAchievementsButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isAchievementsButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(achievementsRect, achievementsText);
		GUI.skin = oldSkin;
	}
	
	public Rect ComputeScoresRect() {
		float scoresY;
		if (settings.IsTabletOrDesktopComputer)
			scoresY = achievementsRect.y + achievementsRect.height + scoresTopMargin * Screen.height;
		else	
			scoresY = achievementsRect.y + achievementsRect.height + scoresIPhoneTopMargin * Screen.height;
			
		return new Rect(classicModeRect.x, scoresY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawScoresButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isScoresButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(scoresRect, scoresText);
		GUI.skin = oldSkin;
	}
	
	
	/// <summary>
	/// y is the margin fraction of the height minus the entry height, so the bottom edge lands at
	/// the margin: 0.99 of a 1000 px screen with 100 px entries puts y at 890.
	/// </summary>
	public Rect ComputeOtherAppsRect() {
		float otherAppsY;
		float otherAppsX = otherAppsLeftMargin * Screen.width;
		otherAppsY = otherAppsTopMargin * Screen.height - classicModeRect.height;
			
		return new Rect(otherAppsX, otherAppsY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawOtherAppsButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isOtherAppsButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(otherAppsRect, otherAppsText);
		GUI.skin = oldSkin;
	}
	
	public Rect ComputeRestoreTransactionsRect() {
		float restoreTransactionsY;
		float restoreTransactionsX = restoreTransactionsLeftMargin * Screen.width;
		restoreTransactionsY = restoreTransactionsTopMargin * Screen.height - classicModeRect.height;
			
		return new Rect(restoreTransactionsX, restoreTransactionsY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawRestoreTransactionsButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isRestoreTransactionsButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(restoreTransactionsRect, restoreTransactionsText);
		GUI.skin = oldSkin;
	}
	
	public Rect ComputeRemoveAdsRect() {
		float removeAdsY;
		float removeAdsX = removeAdsLeftMargin * Screen.width;
		removeAdsY = removeAdsTopMargin * Screen.height - classicModeRect.height;
			
		return new Rect(removeAdsX, removeAdsY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawRemoveAdsButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isRemoveAdsButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(removeAdsRect, removeAdsText);
		GUI.skin = oldSkin;
	}

	/// <summary>
	/// Placed below settingsRect using the options margins; ComputeAldeniaScoreRect then stacks
	/// under this rect using the more-games margins.
	/// </summary>
	public Rect ComputeAldeniaMoreGamesRect() {
		float aldeniaMoreGamesY;
		if (settings.IsTabletOrDesktopComputer)
			aldeniaMoreGamesY = settingsRect.y + settingsRect.height + optionsTopMargin * Screen.height;
		else	
			aldeniaMoreGamesY = settingsRect.y + settingsRect.height + optionsIPhoneTopMargin * Screen.height;
			
		return new Rect(classicModeRect.x, aldeniaMoreGamesY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawAldeniaMoreGamesButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isAldeniaMoreGamesButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(aldeniaMoreGamesRect, aldeniaMoreGamesText);
		GUI.skin = oldSkin;
	}
	
	public Rect ComputeAldeniaScoreRect() {
		float aldeniaScoreY;
		if (settings.IsTabletOrDesktopComputer)
			aldeniaScoreY = aldeniaMoreGamesRect.y + aldeniaMoreGamesRect.height + aldeniaMoreGamesTopMargin * Screen.height;
		else	
			aldeniaScoreY = aldeniaMoreGamesRect.y + aldeniaMoreGamesRect.height + aldeniaMoreGamesIPhoneTopMargin * Screen.height;
			
		return new Rect(classicModeRect.x, aldeniaScoreY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawAldeniaScoreButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isAldeniaScoreButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(aldeniaScoreRect, aldeniaScoreText);
		GUI.skin = oldSkin;
	}
	
	/// <summary>
	/// Scales settingsRect.y by 0.95 before adding its height and a margin, so this entry sits a
	/// little higher than a plain stack would put it.
	/// </summary>
	public Rect ComputeInstructionsRect() {
		float InstructionsY;
		InstructionsY = (settingsRect.y  * 0.95f + settingsRect.height) + endlessModeIPhoneTopMargin * Screen.height;
			
		return new Rect(classicModeRect.x, InstructionsY, classicModeRect.width, classicModeRect.height);
	}
	public void DrawInstructionsButton() {
		Debug.Log("DrawInstructionsButton");
		GUISkin oldSkin = GUI.skin;
		settingsValueSkin.label.font = fonts.bigFont;
		GUI.skin = settingsValueSkin; 
		GUI.Label(ComputeInstructionsRect(), InstructionsText2);
		GUI.skin = oldSkin;
	}
	
	public Rect ComputeInstructionsBackRect() {
		float size = classicModeButtonSize * Screen.height;
		float x = settingsBackIPhonePosition.x * Screen.width;
		float y = Screen.height - (settingsBackIPhonePosition.y * Screen.height + size);
		return new Rect(x,y,size,size);
	}
	
	/// <summary>
	/// Joins the first four comma-separated pieces of InstructionsText with line breaks; with fewer
	/// than four pieces, the indexing throws.
	/// </summary>
	public void DrawInstructionsSheet(){
		string[] instructionLines = InstructionsText.Split(',');
			
		GUISkin oldSkin = GUI.skin;
		InstructionsSkin.label.font = fonts.bigFont;
		GUI.skin = InstructionsSkin; 
		GUI.Label(ComputeInstructionsTextRect(), instructionLines[0] + "\n"+ instructionLines[1] + "\n"+ instructionLines[2] + "\n"+ instructionLines[3]);
		GUI.skin = oldSkin;
		
	}
	
	/// <summary>
	/// Only the position is set, at 1% of the width and 40% of the height; the width and height are
	/// zero.
	/// </summary>
	public Rect ComputeInstructionsTextRect() {
			return new Rect(Screen.width*0.01f, Screen.height*0.40f, 0, 0);
	}
	
	/// <summary>
	/// Uses tutorialRect and the achievements margins, so the settings entry takes the slot
	/// directly under the tutorial, the same y that ComputeAchievementsRect gives.
	/// </summary>
	public Rect ComputeSettingsRect() {
		float settingsY;
		if (settings.IsTabletOrDesktopComputer)
			settingsY = tutorialRect.y + tutorialRect.height + achievementsTopMargin * Screen.height;
		else	
			settingsY = tutorialRect.y + tutorialRect.height + achievementsIPhoneTopMargin * Screen.height;
		
		return new Rect(classicModeRect.x, settingsY, classicModeRect.width, classicModeRect.height);
	}
	
	public void DrawOptionsButton() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isOptionsButtonHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(settingsRect, optionsText);
		GUI.skin = oldSkin;
	}
	
	/// <summary>
	/// Value cells are right-aligned by settingsMarginRight and stacked down from settingsMarginTop
	/// by row height plus padding, with position counting from 1. On a 1600x1000 tablet with the
	/// defaults, position 3 gives y = 250 + (100 + 50) * 2 = 550 and x = 1600 - 160 - 320 = 1120.
	/// </summary>
	public Rect ComputeSettingsValueOption(int position) {
		float marginTop = settingsMarginTop * Screen.height;
		float marginRight = settingsMarginRight * Screen.width;
		float padding = settings.IsTabletOrDesktopComputer ? settingsVerticalPadding * Screen.height
														: settingsIPhoneVerticalPadding * Screen.height;
		float valueWidth = settingsValueWidth * Screen.width;
		float height = settingsHeight * Screen.height;
		
		float x = Screen.width - marginRight - valueWidth;
		float y = marginTop + (height + padding) * (position - 1);
		
		return new Rect(x, y, valueWidth, height);
	}

	/// <summary>
	/// Same row as the value cell and ending where it begins: in the example above, the key starts
	/// at 1120 - 320 = 800.
	/// </summary>
	public Rect ComputeSettingsKeyOption(int position) {
		var rect = ComputeSettingsValueOption(position);
		float keyWidth = settingsKeyWidth * Screen.width;
		float x = rect.x - keyWidth;
		
		return new Rect(x, rect.y, keyWidth, rect.height);
	}
	
	
	/// <summary>
	/// Square of classicModeButtonSize screen heights, with its bottom edge
	/// settingsBackIPhonePosition.y screen heights above the bottom.
	/// </summary>
	public Rect ComputeSettingsBackRect() {
		float size = classicModeButtonSize * Screen.height;
		float x = settingsBackIPhonePosition.x * Screen.width;
		float y = Screen.height - (settingsBackIPhonePosition.y * Screen.height + size);
		return new Rect(x,y,size,size);
	}
	
	/// <summary>
	/// Must run after each settings change so the displayed labels match the stored values.
	/// </summary>
	public void UpdateSettingsValueStrings() {
		settingsBloodValue = settings.IsRedBloodEnabled ? settingsRedBloodText : settingsGreenBloodText;
		settingsAudioValue = settings.IsAudioEnabled ? settingsOnText : settingsOffText;
		settingsMusicValue = settings.IsMusicEnabled ? settingsOnText : settingsOffText;
		settingsLeftHandedValue = settings.IsLeftHandedEnabled ? settingsOnText : settingsOffText;
		settingsBeginnerModeValue = settings.IsBeginnerModeEnabled ? settingsOnText : settingsOffText;
	}
	
	public void ToggleBloodSetting() {
		settings.IsRedBloodEnabled = !settings.IsRedBloodEnabled;
		UpdateSettingsValueStrings();
	}
	
	/// <summary>
	/// Mute follows the new value at once; Update plays the tap sound before calling this, so that
	/// sound still uses the old state.
	/// </summary>
	public void ToggleAudioSetting() {
		settings.IsAudioEnabled = !settings.IsAudioEnabled;
		shellSound.mute = settings.IsAudioEnabled ? false : true;
		UpdateSettingsValueStrings();
	}
	
	/// <summary>
	/// audio is the AudioSource attached to this GameObject, reached through the component's audio
	/// property; its mute follows the music setting.
	/// </summary>
	public void ToggleMusicSetting() {
		settings.IsMusicEnabled = !settings.IsMusicEnabled;
		audio.mute = settings.IsMusicEnabled ? false : true ;
		UpdateSettingsValueStrings();
	}
	
	public void ToggleLeftHandedSetting() {
		settings.IsLeftHandedEnabled = !settings.IsLeftHandedEnabled;
		UpdateSettingsValueStrings();
	}
	
	public void ToggleBeginnerModeSetting() {
		settings.IsBeginnerModeEnabled = !settings.IsBeginnerModeEnabled;
		UpdateSettingsValueStrings();
	}
	
	/// <summary>
	/// All keys use one skin, while each value picks the hover skin when touched.
	/// </summary>
	public void DrawSettingSheet() {
		GUISkin oldSkin = GUI.skin;
		GUI.skin = settingsKeySkin;
		
		// Keys
		GUI.Label(settingsBloodKeyRect, settingsBloodText);		
		GUI.Label(settingsAudioKeyRect, settingsAudioText);
		GUI.Label(settingsMusicKeyRect, settingsMusicText);
		GUI.Label(settingsLeftHandedKeyRect, settingsLeftHandedText);		
		GUI.Label(settingsPadSensitivityKeyRect, settingsPadSensitivityText);	
		GUI.Label(settingsBeginnerModeKeyRect, settingsBeginnerModeText);		
		
		// Values
		GUI.skin = isSettingsBloodOptionHover ? settingsValueHoverSkin : settingsValueSkin; 
		GUI.Label(settingsBloodValueRect, settingsBloodValue);
						
		GUI.skin = isSettingsAudioOptionHover ? settingsValueHoverSkin : settingsValueSkin; 
		GUI.Label(settingsAudioValueRect, settingsAudioValue);
		
		GUI.skin = isSettingsMusicOptionHover ? settingsValueHoverSkin : settingsValueSkin; 
		GUI.Label(settingsMusicValueRect, settingsMusicValue);
		
		GUI.skin = isSettingsLeftHandedOptionHover ? settingsValueHoverSkin : settingsValueSkin; 
		GUI.Label(settingsLeftHandedValueRect, settingsLeftHandedValue);
		
		GUI.skin = isSettingsBeginnerModeOptionHover ? settingsValueHoverSkin : settingsValueSkin; 
		GUI.Label(settingsBeginnerModeValueRect, settingsBeginnerModeValue);		
		
		GUI.skin = isSettingsCreditsHover ? menuHoverOptionSkin : menuOptionSkin; 
		GUI.Label(settingsCreditsRect, settingsCreditsText);
		
		
		// Changes the slider styles of whichever skin is current at this point, the credits skin;
		// they are sized to two-thirds of the row height, so a 100 px row gets a thumb of about
		// 66.7 px.
		GUI.skin.horizontalSlider.fixedHeight = settingsPadSensitivityValueRect.height * 2/3;
		GUI.skin.horizontalSliderThumb.fixedHeight = settingsPadSensitivityValueRect.height * 2/3;
		GUI.skin.horizontalSliderThumb.fixedWidth = settingsPadSensitivityValueRect.height * 2/3;
		settingsPadSensitivityValue = GUI.HorizontalSlider(settingsPadSensitivityValueRect, settingsPadSensitivityValue, 0.5f, 1.5f);
		GUI.skin = oldSkin;
	}
	
	// Draw title
	public void DrawTitle() {
		// Once the tile has moved a full width off the left edge, it wraps back by one width. It
		// moves left by webTitleSpeed screen widths per second (0.1 on an 800 px screen is 80 px
		// per second), and a second copy drawn one tile to the right keeps the band covered. The
		// static title is drawn over both.
		if (webTitleRect.x < -webTitleRect.width) webTitleRect.x = webTitleRect.width + webTitleRect.x;
		GUI.DrawTexture(webTitleRect, webTitleImage);
		webTitleRect.x -= Time.deltaTime * webTitleSpeed * Screen.width;
		var nextRect = new Rect(webTitleRect.x + webTitleRect.width, webTitleRect.y, webTitleRect.width, webTitleRect.height);
		GUI.DrawTexture(nextRect, webTitleImage);
		
		GUI.DrawTexture(titleRect, titleImage);
	}
	
	///// Helper stuff
	public static bool isTouchIn(Rect where) {
		// Touch positions have their origin at the bottom-left while GUI rects use the top-left,
		// hence the y flip. Returns true while any touch that has not ended lies inside, and this
		// drives the hover highlights.
		Vector2 coords;
		bool isNotEnded;
		foreach (Touch touch in Input.touches) {
        	coords = new Vector2(touch.position.x, Screen.height - touch.position.y);
        	isNotEnded = (touch.phase != TouchPhase.Ended);
        	if (isNotEnded && where.Contains(coords)) return true;
    	}
		return false;
	}
	
	/// <summary>
	/// True only in the frame a touch ends inside the rect, so each action fires once on lift and a
	/// touch that ends outside does nothing.
	/// </summary>
	public static bool isUpTouchIn(Rect where) {
		Vector2 coords;
		foreach (Touch touch in Input.touches) {
        	coords = new Vector2(touch.position.x, Screen.height - touch.position.y);
        	if (touch.phase == TouchPhase.Ended && where.Contains(coords)) return true;
    	}
		return false;
	}
	
	/// Swipe 
	public int classicModeCurrentPage;
	/// <summary>
	/// True from the finger lift until the snap reaches classicModeScrollGoalPage.
	/// </summary>
	public bool classicModeFullPageScrollTriggered;
	/// <summary>
	/// Page the current or next snap heads to.
	/// </summary>
	public int classicModeScrollGoalPage;
	
	/// <summary>
	/// Each frame runs one of three modes: snapping to a page, coasting and clamping when there is
	/// not exactly one touch, or dragging with one touch.
	/// </summary>
	public void UpdateClassicModeButtonsSwipe() {
		// Scroll x at which the goal page is aligned with the screen.
		float lastPageX = -(classicModeScrollGoalPage * Screen.width);
		
		if (classicModeFullPageScrollTriggered) {
			// Moves at classicModeScrollGoalVelocity pixels per second in the direction of the
			// stored velocity; when the next step would reach or pass the target, the position
			// lands exactly on it and that page becomes current.
			var fullPageScrollStepX = Mathf.Sign(classicModeScrollVelocity) * classicModeScrollGoalVelocity * Time.deltaTime;
			if ((classicModeScrollVelocity < 0 && classicModeScrollPosition.x+fullPageScrollStepX <= lastPageX) ||
				(classicModeScrollVelocity > 0 && classicModeScrollPosition.x+fullPageScrollStepX >= lastPageX)) { // Eureka!
				classicModeFullPageScrollTriggered = false;
				classicModeScrollVelocity = 0;
				classicModeScrollPosition.x = lastPageX;
				classicModeCurrentPage = classicModeScrollGoalPage;
			} else {
				classicModeScrollPosition.x += fullPageScrollStepX;
			}
		} else {
			// Index of the last page, not the page count: 20 levels at 12 per page give 19 / 12 =
			// 1, so x may range from -Screen.width to 0.
			var numPages = (settings.TotalNumberOfLevels - 1) / (classicModeButtonsRowItems * 3);
			float lastAvailablePageX = -(numPages * Screen.width);
			
			// Zero touches and multi-touch are both handled as no drag.
			if (Input.touchCount != 1) {
				if (classicModeScrollVelocity != 0) {
					// eTime is the fraction of classicModeInertiaDuration since the lift. Lerp
					// starts from the stored velocity each frame, so the speed falls linearly:
					// with a duration of 0.5, at 0.25 seconds the grid moves at half speed.
					var eTime = Time.time;
					eTime -= classicModeTimeTouchPhaseEnded;
					eTime /= classicModeInertiaDuration;
					float newVelocity = Mathf.Lerp(classicModeScrollVelocity, 0, eTime);
					classicModeScrollPosition.x += newVelocity * Time.deltaTime;
					if (eTime >= 1) classicModeScrollVelocity = 0;
				}
				
				// Keeps the grid between the first and last page.
				if (classicModeScrollPosition.x > 0) {
					classicModeScrollPosition.x = 0;
					classicModeScrollVelocity = 0;
				} else if (classicModeScrollPosition.x < lastAvailablePageX) {
					classicModeScrollPosition.x = lastAvailablePageX;
					classicModeScrollVelocity = 0;
				} 
			} else {
				// Only the first touch drives the grid.
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began) {
					classicModeScrollVelocity = 0;
				} else if (touch.phase == TouchPhase.Moved) {
					// The drag is scaled by 320/dpi so the same physical movement scrolls the same
					// distance at any density: at 160 dpi, a 10 px move scrolls 20 px. The
					// velocity stays in raw pixels per second.
					classicModeScrollPosition.x += touch.deltaPosition.x * 320 / Screen.dpi;
					classicModeScrollVelocity = touch.deltaPosition.x / touch.deltaTime;
				} else if (touch.phase == TouchPhase.Ended) {
					// Every lift starts a snap; the branches below only choose the goal page and
					// direction.
					classicModeTimeTouchPhaseEnded = Time.time;
					classicModeFullPageScrollTriggered = true;
					
					// A fast enough flick moves one page, provided a page exists in that
					// direction; otherwise the grid snaps back to the current page.
					if ((classicModeCurrentPage > 0 && classicModeScrollVelocity > classicModeSwipeVelocityTrigger) ||
					   (classicModeCurrentPage < numPages && classicModeScrollVelocity < -classicModeSwipeVelocityTrigger)) {
						if (classicModeScrollVelocity > 0) 
							classicModeScrollGoalPage = classicModeCurrentPage>0 ? classicModeScrollGoalPage - 1 : 0;
						else
							classicModeScrollGoalPage = classicModeCurrentPage<numPages ? classicModeScrollGoalPage + 1 : numPages;
						
						// Example: a left flick at -300 from page 0 with a last index of 1 sets
						// the goal to 1 and the velocity to -1 * Sign(1) * 20 = -20, heading
						// toward -Screen.width.
						classicModeScrollVelocity = -1 * Mathf.Sign(classicModeScrollGoalPage-classicModeCurrentPage) * classicModeScrollGoalVelocity;
					} else {
						// The snap-back direction is the sign of the gap to the current page's x.
						lastPageX = -(classicModeCurrentPage * Screen.width);
						classicModeScrollVelocity = Mathf.Sign(lastPageX - classicModeScrollPosition.x) * classicModeScrollGoalVelocity;
					}
				} 
				
				// Keeps a drag from pulling the grid past either end.
				if (classicModeScrollPosition.x > 0) {
					classicModeScrollPosition.x = 0;
					classicModeScrollVelocity = 0;
				} else if (classicModeScrollPosition.x < lastAvailablePageX) {
					classicModeScrollPosition.x = lastAvailablePageX;
					classicModeScrollVelocity = 0;
				}
			}
		}
	}
	
	
	/// Main Menu
	public IEnumerator FadeOutSoundAndLoadLevel(string loadLevel) {
		// Lowers the music by 0.1 every 0.1 seconds, about one second from full volume, before a
		// scene is chosen; as a coroutine, it leaves the menu drawing in the meantime.
		while(bgMusic.volume > 0) {
			bgMusic.volume -= .1f;
			yield return new WaitForSeconds(0.1f);
		}
		
		// The level field must already hold the chosen level. Classic levels other than 4, 8, 12
		// and 16 clear the survival flags on the enemy behaviours and on LevelController, then
		// load the "ClassicModeLevel2" scene.
		if (loadLevel == "ClassicModeLevel"+level && level!=4 && level!=8 && level!=12 && level!=16) {
			PrivateBehaviour.isInSurvivalMode = false;
			HummerBehaviour.isInSurvivalMode = false;
			TankBehaviour.isInSurvivalMode = false;
			LevelController.isInEndlessMode = false;
			LevelController.isInSurvivalMode = false;
			Application.LoadLevel("ClassicModeLevel2");
			LevelController.isInTutorial = false;
		} else if (loadLevel == "EndlessMode") {
			LevelController.isInEndlessMode = true;
			LevelController.isInSurvivalMode = false;
			Application.LoadLevel("EndlessMode");
			LevelController.isInTutorial = false;
		} else if (loadLevel == "Tutorial") {
			LevelController.isInEndlessMode = false;
			LevelController.isInSurvivalMode = false;
			LevelController.isInTutorial = true;
			Application.LoadLevel("Tutorial");
		} else if (loadLevel == "Credits") {
			// Loads the credits scene without changing any mode flag.
			Application.LoadLevel("Credits");
		}
		else if(level==4 || level==8 || level==12 || level==16){
			// Reached when loadLevel matched none of the names above and level is 4, 8, 12 or 16;
			// these levels set each survival flag and load the "ClassicModeLevel4" scene.
			LevelController.isInTutorial = false;
			LevelController.isInEndlessMode = false;
			LevelController.isInSurvivalMode = true;
			PrivateBehaviour.isInSurvivalMode = true;
			HummerBehaviour.isInSurvivalMode = true;
			TankBehaviour.isInSurvivalMode = true;
			Application.LoadLevel("ClassicModeLevel4");
		}
	}
    
    /// <summary>
    /// Handles input for the current sheet only; during Transition the switch falls to default, so
    /// taps are ignored until the fade ends.
    /// </summary>
    public void Update() {
         
        // On Android the back button is reported as Escape, so it quits the app from any sheet.
        if (Input.GetKeyUp(KeyCode.Escape)) {
        	Application.Quit();
        }
        
    // The purchase waits until the inventory query has stored its result.
    if(obtainedInventory!=null && isWaitingToBuy == true){
    	isWaitingToBuy = false;
			GeneralSettings.Log("purchase");
    	GoogleIAB.purchaseProduct(skus[0]);			
		}
		
		/// Chinese play at the start
		if (Application.platform == RuntimePlatform.Android && settings.chineseVersion && !hasAdBeenShown) {
			// The banner is requested once per menu instance, then hasAdBeenShown stops further
			// requests.
			hasAdBeenShown = true;
			settings.timeWhenBannerAdLastShown = Time.time;
			AdunionIns.Instance.ShowBannerAdCs(6);
			GeneralSettings.Log("Chinese ad time!!!");
		}
		
        // Hover flags are recomputed every frame from current touches.
        switch (currentState) {
            case State.Main:
                // The classic and endless entries highlight only once the tutorial is done.
                isClassicModeButtonHover = isTouchIn(classicModeRect) && isTutorialDone;
                isEndlessModeButtonHover = isTouchIn(endlessModeRect) && isTutorialDone;
                isTutorialButtonHover = isTouchIn(tutorialRect);
                isAchievementsButtonHover = isTouchIn(achievementsRect);
                isScoresButtonHover = isTouchIn(scoresRect);
                isOptionsButtonHover = isTouchIn(settingsRect);
				isOtherAppsButtonHover = isTouchIn(otherAppsRect);
				isRestoreTransactionsButtonHover = isTouchIn(restoreTransactionsRect);
				// The remove-ads hover updates only while ads are still shown.
				if (!settings.AreAdsRemoved) isRemoveAdsButtonHover = isTouchIn(removeAdsRect);
                isAldeniaMoreGamesButtonHover = isTouchIn(aldeniaMoreGamesRect);
                isAldeniaScoreButtonHover = isTouchIn(aldeniaScoreRect);
	                // The else-if chain lets one lift trigger at most one action, checked from the
	                // top.
	                if (isUpTouchIn(endlessModeRect) && isTutorialDone) {
	                    StartCoroutine(FadeOutSoundAndLoadLevel("EndlessMode"));
	                } else if (isUpTouchIn(classicModeRect) && isTutorialDone) {
	                    shellSound.Play();
	                    
	                    // Resets all swipe state so the Classic sheet opens on page 0, and records
	                    // the time that keeps level buttons disabled for half a second.
	                    classicModeScrollVelocity = 0;
						classicModeTimeTouchPhaseEnded = 0;
						classicModeScrollPosition = Vector2.zero;
						classicModeFullPageScrollTriggered = false;
						classicModeScrollGoalPage = 0;
						classicModeCurrentPage = 0;
						ClassicLevelButton.scrollPosition = classicModeScrollPosition;
	                    classicModeButtonsDisabledTime = Time.time;
	                    StartTransition(State.Classic);
	                } else if (isUpTouchIn(tutorialRect)) {
	                    StartCoroutine(FadeOutSoundAndLoadLevel("Tutorial"));
	                } else if (isUpTouchIn(settingsRect)) {
	                    shellSound.Play();
	                    StartTransition(State.Settings);
	                } else if (!settings.AreAdsRemoved && isUpTouchIn(removeAdsRect)) {
					GeneralSettings.Log("query");
					// Only flags the request; Update calls the purchase once the inventory is
					// known.
					isWaitingToBuy = true;
                } else if (settings.chineseVersion && isUpTouchIn(aldeniaMoreGamesRect)) {
                    shellSound.Play();
					EtceteraAndroid.showWebView(settings.aldeniaMoreGamesUrl);
	                } else if (settings.chineseVersion && isUpTouchIn(aldeniaScoreRect)) {
                    shellSound.Play();
					EtceteraAndroid.showWebView(settings.aldeniaScoreUrl);
                }
            break;
            
            case State.Classic:
                // The swipe runs every Classic frame, even while the buttons are still disabled.
                UpdateClassicModeButtonsSwipe();
                
                ClassicLevelButton.scrollPosition = classicModeScrollPosition;
                if (ClassicLevelButton.allButtonsEnabled) {
	                // The back button and level buttons react only while the grid is within 5 px
	                // of the current page, so taps during a drag or snap are ignored.
	                float currentPageX = -(classicModeCurrentPage * Screen.width);
	                if (classicModeScrollPosition.x >= currentPageX - 5 &&
	                    classicModeScrollPosition.x <= currentPageX + 5) {
	                    isClassicModeBackButtonHover = isTouchIn(ComputeClassicModeBackRect());
	                    if (isUpTouchIn(ComputeClassicModeBackRect())) {
	                        shellSound.Play();
	                        ClassicLevelButton.allButtonsEnabled = false;
	                        StartTransition(State.Main);
	                    }
	                    ClassicLevelButton.OnUpdate();
	                }
                } else if (!ClassicLevelButton.allButtonsEnabled && Time.time > classicModeButtonsDisabledTime + 0.5f) {
                	ClassicLevelButton.allButtonsEnabled = true;
                }
            break;
            
            
            case State.Instructions:
                isInstructionsModeBackButtonHover = isTouchIn(ComputeInstructionsBackRect());
                
                if (isUpTouchIn(ComputeInstructionsBackRect())) {
                    shellSound.Play();
                    ClassicLevelButton.allButtonsEnabled = false;
                    StartTransition(State.Main);
                }
            break;
            
            case State.Settings:
            	// The settings back button shares the classic back button's hover flag, which
            	// DrawBackButton reads.
            	isClassicModeBackButtonHover = isTouchIn(ComputeSettingsBackRect());
            	
				isSettingsAudioOptionHover = isTouchIn(settingsAudioValueRect);
            	isSettingsBloodOptionHover = isTouchIn(settingsBloodValueRect);
                
                isSettingsCreditsHover = isTouchIn(settingsCreditsRect);
                
                isSettingsMusicOptionHover = isTouchIn(settingsMusicValueRect);
                
                isSettingsLeftHandedOptionHover = isTouchIn(settingsLeftHandedValueRect);
                
                isSettingsBeginnerModeOptionHover = isTouchIn(settingsBeginnerModeValueRect);
                
				if (isUpTouchIn(ComputeSettingsBackRect())) {
	                shellSound.Play();
	                StartTransition(State.Main);
                } else if (isUpTouchIn(settingsBloodValueRect)) {
	                shellSound.Play();	                
                	ToggleBloodSetting();
                } else if (isUpTouchIn(settingsAudioValueRect)) {
	                shellSound.Play();	                
                	ToggleAudioSetting();
                } else if (isUpTouchIn(settingsMusicValueRect)) {
	                shellSound.Play();	                
                	ToggleMusicSetting();
                } else if (isUpTouchIn(settingsLeftHandedValueRect)) {
	                shellSound.Play();	                
                	ToggleLeftHandedSetting();
                } else if (isUpTouchIn(settingsBeginnerModeValueRect)) {
	                shellSound.Play();	                
                	ToggleBeginnerModeSetting();
                } else if (isUpTouchIn(settingsCreditsRect)) {
                	// In development builds, the credits entry also deletes all PlayerPrefs before
                	// loading.
                	if (Debug.isDebugBuild) PlayerPrefs.DeleteAll();
                	StartCoroutine(FadeOutSoundAndLoadLevel("Credits"));
                }
            break;
            default:
            break;
        }
    }
    
    /// <summary>
    /// Records where the fade starts and ends; currentState stays Transition until UpdateTransition
    /// sees transitionDelay elapsed.
    /// </summary>
    public void StartTransition(State state) {
        fromState = currentState;
        toState = state;
        currentState = State.Transition;
        transitionTimestamp = Time.time;
    }
    
    /// <summary>
    /// Called only from DrawGUI's Transition branch, so a transition advances only while the GUI is
    /// drawn.
    /// </summary>
    public void UpdateTransition() {
        if (Time.time - transitionTimestamp >= transitionDelay) 
        	currentState = toState;
    }

    /// <summary>
    /// Draws one sheet per state, calling itself for both ends of a transition; None has no case
    /// and draws nothing.
    /// </summary>
    public void DrawGUI(State state) {
        switch (state) {
            case State.Main:
                DrawClassicModeButton();
                DrawEndlessModeButton();
                DrawTutorialButton();
                
                if (settings.chineseVersion) {
                	DrawAldeniaMoreGamesButton();
                	DrawAldeniaScoreButton();
                }
                
                DrawOptionsButton();
				
				// The remove-ads entry disappears once the purchase or inventory query marks ads
				// as removed.
				if (!settings.AreAdsRemoved) DrawRemoveAdsButton();

                break;
                
            case State.Classic:
            	ClassicLevelButton.OnGUIDraw();
            	DrawBackButton(ComputeClassicModeBackRect());
            	
            	// Draw page-dots
            	var page = 0;
            	// The dot whose index equals classicModeCurrentPage gets the selected texture.
            	foreach (Rect pdr in classicModePageDotRects) {
            		Texture dotTexture = page!=classicModeCurrentPage ? classicModePageDotTexture : 
            																	   classicModePageDotSelectedTexture;
            		GUI.DrawTexture(pdr, dotTexture);
            		page++;
            	}
            	
            break;
            
			case State.Settings:
				DrawBackButton(ComputeSettingsBackRect());
                DrawSettingSheet();
            break;
            
            case State.Instructions:
            	DrawBackButton(ComputeInstructionsBackRect());
            	DrawInstructionsSheet();
            break;
            
            case State.Transition:
                // Cross-fade example: with a 0.4 second delay, 0.1 seconds in, fromState draws at
                // alpha 0.75 and toState at 0.25. The button draw methods read GUI.color.a as
                // their base and restore it, so the fade passes through them.
                var currentAlpha = GUI.color.a;
                
                // Fade out to the last state
                var percentValue = (Time.time - transitionTimestamp) / transitionDelay;
                var fadeOutPercentage = 1 - percentValue;
                GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeOutPercentage);
                DrawGUI(fromState);
                
                // Fade in to the destination state
                var fadeInPercentage = percentValue;
                GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeInPercentage);
                DrawGUI(toState);
                
                // Restore alpha level
                GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, currentAlpha);
                
                UpdateTransition();
            break;
        }
    }
    
    public void OnGUI() {
        // The title is drawn first so every sheet appears on top of it.
        DrawTitle();
        DrawGUI(currentState);
    }

}
