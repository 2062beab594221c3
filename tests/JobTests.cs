/*
 * Plays the documented jobs through Host.Do, the same entry the console example uses, and checks
 * results by parsing the lines of the host's look command and the messages the ad and engine
 * classes print. The constructor clears saved prefs and the quit flag, captures the console and
 * restarts at the menu. Printed drains that capture, so Look, Interstitials and each assert see
 * only what came since the last drain. Click and Level wait out the 0.25 s tweens after acting,
 * Screen checks the time scale together with the shown panels, and ShowsInOrder steps through a
 * network order for one event.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of ../shared/JOBS.md, played through the example host. One class, so that the tests,
// which share the engine's static state, run one at a time; each starts from a fresh menu.
public class JobTests
{
	/// <summary>
	/// Receives every console line once the constructor points Console.SetOut at it.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public JobTests ()
	{
		// Prefs are cleared before Host.Start so the menu reads nothing saved. Output is
		// redirected first so the ad networks' start lines land in the buffer.
		PlayerPrefs.DeleteAll ();
		Engine.Quitting = false;
		Console.SetOut (output);
		Host.Start ();
	}

	void Do (params string[] commands)
	{
		foreach (var command in commands)
			Host.Do (command);
	}

	string Printed ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	// The line of the host's look that starts with what.
	string Look (string what)
	{
		// The buffer is drained first so only this look's lines are searched. Trim strips the
		// carriage return that splitting on '\n' can leave, and First throws if no line starts
		// with what.
		Printed ();
		Do ("look");
		return Printed ().Split ('\n').First (l => l.StartsWith (what)).Trim ();
	}

	// Presses a button and lets its tweens run to their end.
	void Click (string button) { Do ("click " + button, "wait 0.3"); }

	// The time scale and the panels the screen shows.
	void Screen (float timeScale, string shown)
	{
		// Compared exactly, so the time scale must be exactly 0 or 1.
		Assert.Equal (timeScale, Time.timeScale);
		Assert.Equal ("Shown: " + shown, Look ("Shown"));
	}

	General Level ()
	{
		// One frame loads level 1 through the loading scene. The 0.3 s wait (10 frames) lets the
		// HUD's 0.25 s tweens finish, and Printed then drops the start-up lines.
		Do ("click SelectLevel1", "wait 0.3");
		Printed ();
		return Host.Find<General> ();
	}

	/// <summary>
	/// Only shown ads count; a "no ad loaded" line does not.
	/// </summary>
	static int Interstitials (string printed) { return printed.Split ('\n').Count (l => l.Contains ("interstitial shown")); }

	[Fact]
	public void MenuOpensWithItsPanelVolumeAdsAndBanner ()
	{
		// Holds everything printed since the constructor's Host.Start built the menu.
		string printed = Printed ();
		foreach (var network in new[] { "AdMob", "StartApp", "Heyzap", "Unity Ads", "Vungle" })
			Assert.Contains (network + ": started", printed);
		Assert.Equal ("Shown: MainMenuPanel", Look ("Shown"));
		// 300x250 is the medium rectangle size, and the menu shows exactly one banner.
		Assert.Equal ("Banners: defaultBanner banner 300x250 TOP_LEFT", Look ("Banners"));
		Assert.Equal (0.75f, Host.Find<UISlider> ().value);
		PlayerPrefs.SetFloat ("VOLUME", 0.3f);
		// A second Host.Start rebuilds the menu, which now reads the saved volume.
		Host.Start ();
		Assert.Equal (0.3f, Host.Find<UISlider> ().value);
	}

	[Fact]
	public void SliderSetsAndSavesTheVolume ()
	{
		Do ("slider 0.4");
		Assert.Equal (0.4f, AudioListener.volume);
		Assert.Equal (0.4f, PlayerPrefs.GetFloat ("VOLUME"));
	}

	[Fact]
	public void UnlockedLevelsLoseTheirLock ()
	{
		PlayerPrefs.SetInt ("Level5", 1);
		// A single 0.03 s frame is enough for the menu to pick up the unlock without a reload.
		Do ("wait 0.03");
		Assert.Equal ("Hidden locks: lock5", Look ("Hidden locks"));
	}

	[Fact]
	public void PanelsOpenAndCloseWithTheirBanners ()
	{
		Click ("PlayGameButton");
		Assert.Equal ("Shown: LevelsPanel1", Look ("Shown"));
		Assert.Equal ("Banners: defaultBanner banner 320x50 TOP_RIGHT", Look ("Banners"));
		Click ("NextLevelPanelButton");
		Assert.Equal ("Shown: LevelsPanel2", Look ("Shown"));
		Click ("PreviousLevelPanelButton");
		Click ("BackToMainButton1");
		Assert.Equal ("Shown: MainMenuPanel", Look ("Shown"));
		Click ("PlayGameButton");
		Click ("NextLevelPanelButton");
		Click ("BackToMainButton2");
		Assert.Equal ("Shown: MainMenuPanel", Look ("Shown"));
		Click ("SettingsButton");
		Assert.Equal ("Shown: MainMenuPanel, SettingsPanel", Look ("Shown"));
		// These are indices into the six quality names: 0 Fastest, 2 Simple, 5 Fantastic.
		foreach (var (button, level) in new[] { ("LowQualityButton", 0), ("MediumQualityButton", 2), ("HighQualityButton", 5) }) {
			Click (button);
			Assert.Equal (level, QualitySettings.GetQualityLevel ());
		}
		Click ("SettingsCloseButton");
		Assert.Equal ("Shown: MainMenuPanel", Look ("Shown"));
	}

	[Fact]
	public void LinksOpenTheirAddresses ()
	{
		// No waits are needed: each address prints during the frame of its click.
		Do ("click PrivacyPolicyLink", "click RateUsButton", "click MoreGamesButton");
		string printed = Printed ();
		Assert.Contains ("Opening https://privacy.example/privacy-policy/", printed);
		Assert.Contains ("Opening https://play.google.com/store/apps/details?id=com.example.busparking", printed);
		Assert.Contains ("Opening https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en", printed);
	}

	[Fact]
	public void QuitDialogPlaysVungleAndQuitsOnYes ()
	{
		Click ("QuitButton");
		Assert.Contains ("Vungle YOUR_VUNGLE_PLACEMENT_ID: interstitial shown", Printed ());
		Assert.Equal ("Shown: MainMenuPanel, QuitPanel", Look ("Shown"));
		Click ("QuitGameNoButton");
		Assert.Equal ("Shown: MainMenuPanel", Look ("Shown"));
		Assert.False (Engine.Quitting);
		Click ("QuitGameYesButton");
		Assert.True (Engine.Quitting);
	}

	[Fact]
	public void OnlyAnUnlockedLevelLoadsThroughTheLoadingScene ()
	{
		// Level 2 starts locked, so the click leaves scene 0 loaded, and the banner list is
		// expected empty afterwards.
		Do ("click PlayGameButton", "click SelectLevel2");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal ("Banners:", Look ("Banners"));
		PlayerPrefs.SetInt ("Level2", 1);
		// After the unlock, one click's frame loads scene 21, whose script asks for scene 2, so
		// both loads finish before Look.
		Do ("click SelectLevel2");
		Assert.Equal ("Scene 2 \"2\", time scale 1", Look ("Scene"));
	}

	[Fact]
	public void LevelStartsWithItsHudSoundAndBanner ()
	{
		// Set beforehand so the assertion shows that entering a level clears it.
		General._Complete = true;
		Level ();
		Assert.False (General._Complete);
		Assert.Equal ("Shown: MainPanel", Look ("Shown"));
		// Names come in creation order: the fields Wire made come after the two parking renderers,
		// and OrangeParking is absent because it is not on at the start.
		Assert.Equal ("On: Canvas, BlueParking, mainCamera, GamePlaySound, MapMarker, Arrow, Obstacle", Look ("On"));
		Assert.Equal ("Banners: defaultBanner banner 320x50 TOP_CENTER", Look ("Banners"));
	}

	[Fact]
	public void CountdownEndsTheGameAtZero ()
	{
		var general = Level ();
		// wait 2 runs 67 frames, about 2.01 s of the 120 s timer.
		Do ("wait 2");
		Assert.Equal ("Timer: Time Left 1 : 58", Look ("Timer"));
		// A timer of 0.01 s runs out within one 0.03 s frame, and the label stops at 0 : 0 rather
		// than going negative.
		general.GamePlayTimer = 0.01f;
		Do ("wait 0.03");
		Assert.True (General._Over);
		Assert.Equal ("Timer: Time Left 0 : 0", Look ("Timer"));
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsUpTo59 ()
	{
		var general = Level ();
		// 125.43 s is 2 min 5.43 s and 59.99 s is under a minute, so the expected labels show
		// whole seconds and never 60.
		general.GamePlayTimer = 125.43f;
		Do ("wait 0.03");
		Assert.Equal ("Timer: Time Left 2 : 5", Look ("Timer"));
		general.GamePlayTimer = 59.99f;
		Do ("wait 0.03");
		Assert.Equal ("Timer: Time Left 0 : 59", Look ("Timer"));
	}

	[Fact]
	public void ParkingCompletesTheLevel ()
	{
		Level ();
		// 6 s is 200 frames, well past the roughly 4 s the bay needs (see the next test).
		Do ("enter bay", "wait 6");
		string printed = Printed ();
		Screen (0, "CompletePanel, CompletePanelLeftContents, CompletePanelRightContents");
		Assert.Equal ("On: OrangeParking, mainCamera, CompleteSound, MapMarker, Arrow, Obstacle", Look ("On"));
		Assert.Equal ("Banners: defaultBanner banner 300x250 BOTTOM_LEFT", Look ("Banners"));
		Assert.Equal (1, Interstitials (printed));
		// Each level from 1 to 19 unlocks the next.
		for (int level = 2; level <= 20; level++) {
			Assert.Equal (1, PlayerPrefs.GetInt ("Level" + level));
			Do ("click NextLevelButton", "enter bay", "wait 6");
		}
	}

	[Fact]
	public void ParkingNeedsALowSpeedAndThreeSecondsThenOne ()
	{
		var general = Level ();
		// At speed 5 the bay is entered, but 4 s (133 frames) pass without parking.
		Do ("speed 5", "enter bay", "wait 4");
		Assert.False (General._Parking);
		// A slow exit lets go of the bay too.
		Do ("speed 0", "wait 2", "speed 2.5", "leave bay", "wait 1");
		Assert.False (General._Parking);
		Assert.InRange (general.ParkingTimer, 0.9f, 1.2f);
		// With the bus stopped, the checks fall at about 2.85, 3.15, 3.9 and 4.05 s (95, 105, 130
		// and 135 frames). Orange is not yet on at 2.85 s, blue is off by 3.15 s, and completion
		// comes between 3.9 and 4.05 s.
		Do ("click RestartButton", "speed 0", "enter bay", "wait 2.85");
		Assert.DoesNotContain ("OrangeParking", Look ("On"));
		Do ("wait 0.3");
		Assert.DoesNotContain ("BlueParking", Look ("On"));
		Do ("wait 0.75");
		Assert.False (General._Complete);
		Do ("wait 0.15");
		Assert.True (General._Complete);
	}

	[Fact]
	public void CrashOrGameOverPreferenceEndsTheGame ()
	{
		Level ();
		// The hit gets one frame, then 1.9 s (63 frames) pass and the time scale is still 1. After
		// 0.5 s (17 frames) more, the over screen is up with time frozen.
		Do ("hit", "wait 1.9");
		Assert.Equal (1f, Time.timeScale);
		Do ("wait 0.5");
		string printed = Printed ();
		Screen (0, "OverPanel, GameOverPanelLeftContents, GameOverPanelRightContents");
		Assert.Contains ("OverSound", Look ("On"));
		Assert.Equal ("Banners: defaultBanner banner 300x250 BOTTOM_LEFT", Look ("Banners"));
		Assert.Equal (1, Interstitials (printed));
		// After the restart no hit is sent; the GAMEOVER pref alone brings the over screen within
		// 2.5 s.
		Do ("click RestartButton");
		PlayerPrefs.SetInt ("GAMEOVER", 1);
		Do ("wait 2.5");
		Screen (0, "OverPanel, GameOverPanelLeftContents, GameOverPanelRightContents");
	}

	[Fact]
	public void MarkerHidesTheMapMarkerAndArrow ()
	{
		Level ();
		// The frame of entering the marker turns off MapMarker and Arrow; the rest of the list is
		// unchanged.
		Do ("enter marker");
		Assert.Equal ("On: Canvas, BlueParking, mainCamera, GamePlaySound, Obstacle", Look ("On"));
	}

	[Fact]
	public void PauseAndResume ()
	{
		Level ();
		Click ("PauseButton");
		Assert.Equal (1, Interstitials (Printed ()));
		Screen (0, "PausePanel, PausePanelLeftContents, PausePanelRightContents");
		Assert.Equal ("Banners: defaultBanner banner 300x250 BOTTOM_LEFT", Look ("Banners"));
		Click ("ResumeButton");
		Screen (1, "MainPanel");
	}

	[Fact]
	public void BackKeyOpensTheQuitPanel ()
	{
		Level ();
		// Only the frame after "back" sees Escape; the 0.3 s wait lets the quit panel tween in.
		Do ("back", "wait 0.3");
		Screen (0, "QuitPanel, QuitGamePanelLeftContents, QuitGamePanelRightContents");
		Click ("NoButton");
		Screen (1, "MainPanel");
		// YesButton is clicked in the frame right after back, without waiting for the panel to
		// appear.
		Do ("back", "click YesButton");
		Assert.True (Engine.Quitting);
	}

	[Fact]
	public void RestartNextLevelAndHome ()
	{
		Level ();
		// The restart reloads the level, so the timer starts over at 120 s and Look reads 1 : 59.
		Do ("wait 2", "click RestartButton");
		Assert.Equal ("Timer: Time Left 1 : 59", Look ("Timer"));
		Do ("click NextLevelButton");
		Assert.Equal ("Scene 2 \"2\", time scale 1", Look ("Scene"));
		Do ("click HomeButton");
		Assert.Equal ("Scene 0 \"MainMenu\", time scale 1", Look ("Scene"));
	}

	[Fact]
	public void ControlSelectionSetsTheSteeringFlags ()
	{
		Level ();
		Click ("ControlsSelectionButton");
		Screen (0, "MainPanel, ControlSelectionPanel");
		// Each button sets both flags: wheel only, tilt only, or neither.
		foreach (var (button, wheel, tilt) in new[] { ("SelectSteeringControls", true, false), ("SelectTiltControls", false, true), ("SelectButtonControls", false, false) }) {
			Click (button);
			Assert.Equal ((wheel, tilt), (RCC_Settings.Instance.useSteeringWheelForSteering, RCC_Settings.Instance.useAccelerometerForSteering));
		}
		Click ("ControlSelectionCloseButton");
		Screen (1, "MainPanel");
	}

	[Fact]
	public void AdManagerStartsEveryNetworkFromItsIds ()
	{
		// No wait is needed: the level's ad object starts every network in the frame that loads
		// it.
		Do ("click SelectLevel1");
		string printed = Printed ();
		foreach (var line in new[] { "AdMob: started with YOUR_ADMOB_BANNER_ID, YOUR_ADMOB_INTERSTITIAL_ID", "Unity Ads: started with YOUR_UNITY_ADS_GAME_ID",
			"Heyzap: started with YOUR_HEYZAP_PUBLISHER_ID", "StartApp: started", "StartApp: splash shown", "Vungle: started YOUR_VUNGLE_APP_ID with YOUR_VUNGLE_PLACEMENT_ID" })
			Assert.Contains (line, printed);
	}

	[Fact]
	public void AdManagerShowsEachNetwork ()
	{
		Level ();
		// Each click name is a public method of the level's ad script. The native line carries the
		// native ID and size that script passes.
		foreach (var (button, line) in new[] { ("AdmobInter", "AdMob: interstitial shown"), ("Unity", "Unity Ads: interstitial shown"),
			("Heyzap", "Heyzap: interstitial shown"), ("StartApp", "StartApp: interstitial shown"),
			("VungleAD", "Vungle YOUR_VUNGLE_PLACEMENT_ID: interstitial shown"), ("AdmobNative", "AdMob: Banner shows native YOUR_ADMOB_NATIVE_AD_ID 640x350 BOTTOM_CENTER"),
			("RemoveAdmobNative", "AdMob: Banner removed") }) {
			Do ("click " + button);
			Assert.Contains (line, Printed ());
		}
		// AdmobBanner brings back the single top-centre banner.
		Do ("click AdmobBanner");
		Assert.Equal ("Banners: defaultBanner banner 320x50 TOP_CENTER", Look ("Banners"));
	}

	// Uses up the ads of the networks before each one in turn; the event then shows that one.
	void ShowsInOrder (string[] events, params string[] networks)
	{
		// For each k, this restarts the level, empties the ads of the first k networks and runs
		// the events; exactly one interstitial must show, from networks[k]. With Vungle, AdMob,
		// Unity Ads and Heyzap, k = 2 empties Vungle and AdMob, so Unity Ads must be the one
		// shown.
		for (int k = 0; k < networks.Length; k++) {
			Do ("click RestartButton");
			foreach (var network in networks.Take (k))
				UseUp (network);
			Printed ();
			Do (events);
			// Assert.Single fails on none as well as on two or more.
			var shown = Printed ().Split ('\n').Where (l => l.Contains ("interstitial shown"));
			Assert.Equal (networks[k] + ": interstitial shown", Assert.Single (shown).Trim ());
		}
	}

	/// <summary>
	/// Shows that network's ad outside the game so its cache is empty. StartApp has no case here,
	/// and every list that names it puts it last, where it is never emptied.
	/// </summary>
	static void UseUp (string network)
	{
		if (network == "Heyzap") Heyzap.HZInterstitialAd.Show ();
		if (network == "AdMob") admob.Admob.Instance ().showInterstitial ();
		if (network == "Unity Ads") UnityEngine.Advertisements.Advertisement.Show ();
		// VungleAd matches the name the Vungle class gives that placement's cache, so the printed
		// line starts with it.
		if (network == VungleAd) Vungle.playAd ("YOUR_VUNGLE_PLACEMENT_ID");
	}

	const string VungleAd = "Vungle YOUR_VUNGLE_PLACEMENT_ID";

	[Fact]
	public void LevelScreensShowOneInterstitialInTheirOwnOrder ()
	{
		Level ();
		// Each call restarts the level itself, so the three orders run one after another in the
		// same test.
		ShowsInOrder (new[] { "enter bay", "wait 6" }, VungleAd, "AdMob", "Unity Ads", "Heyzap");
		ShowsInOrder (new[] { "hit", "wait 2.2" }, "Heyzap", "AdMob", "Unity Ads", VungleAd, "StartApp");
		ShowsInOrder (new[] { "click PauseButton" }, VungleAd, "AdMob", "Unity Ads", "Heyzap");
	}

	[Fact]
	public void GameEventsShowOneInterstitialInTheirOwnOrder ()
	{
		Level ();
		ShowsInOrder (new[] { "click GameOverAds" }, "Heyzap", "AdMob", "Unity Ads", VungleAd, "StartApp");
		ShowsInOrder (new[] { "click LevelCompleteAds" }, "Unity Ads", VungleAd, "AdMob", "Heyzap", "StartApp");
		ShowsInOrder (new[] { "click PauseGameAds" }, "Unity Ads", VungleAd, "AdMob", "Heyzap", "StartApp");
	}
}
