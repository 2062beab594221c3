/*
 * Runs one round of the parking game: a countdown clock, a parking check, and the pause, quit,
 * game-over and level-complete overlays with their banner and interstitial ads. The static flags
 * _Parking, _Over and _Complete are written from outside (BusHealth sets _Over when the bus hits
 * an object tagged "Objects") and are read each frame by Update, which moves the round into its
 * end states. Each end state first waits out a short delay, then freezes time with Time.timeScale
 * = 0, hides the Canvas, fades its panel in and plays its sound. The button methods are UI
 * callbacks that pause, resume, restart, load the next level, go home or quit.
 */
using UnityEngine;

public class General : MonoBehaviour {


	bool adShown;
	bool bannerShown;
	public UIPanel MainPanel;
	public UIPanel PausePanel;
	public UIPanel CompletePanel;
	public UIPanel OverPanel;
	public UIPanel QuitPanel;


	public UIWidget PausePanelLeftContents;
	public UIWidget PausePanelRightContents;


	public UIWidget CompletePanelLeftContents;
	public UIWidget CompletePanelRightContents;


	public UIWidget GameOverPanelLeftContents;
	public UIWidget GameOverPanelRightContents;


	public UIWidget QuitGamePanelLeftContents;
	public UIWidget QuitGamePanelRightContents;


	public UISprite ControlSelectionPanel;

	public UISprite ParkingBar;
	public UILabel GamePlayTimerText;
	/// <summary>
	/// Starting value comes from the Inspector and is counted down in seconds by Update; when it
	/// reaches 0 the round is lost.
	/// </summary>
	public float GamePlayTimer;
	public float Minutes;
	public float Seconds;

	/// <summary>
	/// GameCompleteTimer, GameOverTimer and AfterParkedTimer are delays in seconds that Start sets
	/// and Update counts down; ParkingTimer counts up while the vehicle is in the parking spot.
	/// </summary>
	public float GameCompleteTimer;
	public float GameOverTimer;
	public float ParkingTimer;
	public float AfterParkedTimer;

	public bool _GamePlay;


	/// <summary>
	/// Static, so every instance shares them and they keep their values across scene loads, which
	/// is why Start clears them for each new round.
	/// </summary>
	public static bool _Parking;
	public static bool _Over;
	public static bool _Complete;

	public GameObject BlueParking;
	public GameObject OrangeParking;

	public GameObject Canvas;

	public Camera mainCamera;

	public AudioSource CompleteSound;
	public AudioSource OverSound;
	public AudioSource GamePlaySound;

	public bool _Sound;

	// Use this for initialization
	void Start () {

		
		// Removing before showing means the "defaultBanner" id points at one top banner, whatever
		// banner an earlier scene or panel left behind.
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");

		// Time.timeScale carries over between scenes, and the restart, next-level and home buttons
		// are pressed from frozen panels, so it is reset to 1 here.
		Time.timeScale = 1;
		_Over = false;
		_GamePlay = false;
		_Complete = false;
		_Parking = false;

		adShown = false;
		bannerShown = false;
		ParkingTimer = 0;

		GameCompleteTimer = 1.0f;
		GameOverTimer = 2.0f;
		AfterParkedTimer = 1;

		// Update turns a value of 1 under this key into _Over, so clearing it here stops a stale
		// value from ending the new round at once.
		PlayerPrefs.SetInt ("GAMEOVER", 0);

		Canvas.GetComponent<Canvas> ().enabled = true;

		// Only the main panel fades in; the other overlays are played in reverse so they start
		// hidden.
		MainPanel.GetComponent<TweenAlpha> ().PlayForward ();
		PausePanel.GetComponent<TweenAlpha> ().PlayReverse ();
		CompletePanel.GetComponent<TweenAlpha> ().PlayReverse ();
		OverPanel.GetComponent<TweenAlpha> ().PlayReverse ();
		QuitPanel.GetComponent<TweenAlpha> ().PlayReverse ();

		BlueParking = GameObject.FindGameObjectWithTag ("Blue");
		OrangeParking = GameObject.FindGameObjectWithTag ("Orange");

		GamePlaySound.GetComponent<AudioSource>().enabled=true;
		OverSound.GetComponent<AudioSource>().enabled=false;
		CompleteSound.GetComponent<AudioSource>().enabled=false;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Polled every frame, so setting "GAMEOVER" to 1 from anywhere ends the round.
		if (PlayerPrefs.GetInt ("GAMEOVER")==1) {
			_Over = true;
		}

		// The back key freezes the game and opens the quit panel with a rectangle banner; NoButton
		// undoes each of these steps.
		if (Input.GetKeyDown (KeyCode.Escape)) {

			Time.timeScale=0;
			Canvas.GetComponent<Canvas>().enabled=false;
			QuitPanel.GetComponent<TweenAlpha>().PlayForward ();
			MainPanel.GetComponent<TweenAlpha>().PlayReverse ();
			
			QuitGamePanelLeftContents.GetComponent<TweenPosition>().PlayForward();
			QuitGamePanelRightContents.GetComponent<TweenPosition>().PlayForward();

			admob.Admob.Instance ().removeBanner ("defaultBanner");
			admob.Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");

		}


		// Progress builds while parked. After 3 seconds the blue marker is swapped for the orange
		// one, and after AfterParkedTimer (1 second) more the level completes, so it takes a
		// little over 4 seconds of parking in all.
		if (_Parking == true) {

			ParkingTimer+=Time.deltaTime;

			if(ParkingTimer>=3){
			
			

			
			BlueParking.GetComponent<MeshRenderer>().enabled=false;
			OrangeParking.GetComponent<MeshRenderer>().enabled=true;
			
			Debug.Log("Car is Parked");

			// Counts down only while positive and completes only once it goes below zero.
			if(AfterParkedTimer>0){
							AfterParkedTimer -= Time.deltaTime;
					}
					if(AfterParkedTimer<0){
					_Complete = true;
					}
			}

		}
		
		// Leaving the spot drains progress at the same rate rather than resetting it, clamped at
		// 0. For example, 2 seconds parked then 1 second out leaves 1 second, so the next 2
		// seconds parked reach the 3-second mark.
		if (_Parking == false) {
			ParkingTimer-=Time.deltaTime;

			
			BlueParking.GetComponent<MeshRenderer>().enabled=true;
			OrangeParking.GetComponent<MeshRenderer>().enabled=false;
			if(ParkingTimer<=0){
			ParkingTimer = 0;
			Debug.Log("Car is Not Parked");
			}
			
		}

		// The countdown runs while _GamePlay is false, and Start sets it false.
		if(_GamePlay==false){
			GamePlayTimer-=Time.deltaTime;
			// For example, 125.7 seconds left gives Minutes = 2 and Seconds = 5.7, which the {1:0}
			// format rounds to "6".
			Minutes = Mathf.Floor(GamePlayTimer/60);
			Seconds = GamePlayTimer%60;
			// A remainder such as 59.6 would round to "60" on screen, so it is held at 59.
			if(Seconds>59){
				Seconds=59;
			}
			if (GamePlayTimer <= 0) {
				_Over=true;
				Minutes=0;
				Seconds=0;
			}


			GamePlayTimerText.text=string.Format("Time Left {0:0} : {1:0}",Minutes,Seconds);
		}
		
		// During the 2-second GameOverTimer delay the game keeps running and the top banner is
		// removed every frame.
		if (_Over == true) {

			if(GameOverTimer>0){
				GameOverTimer-=Time.deltaTime;
				admob.Admob.Instance ().removeBanner ("defaultBanner");
			}
			// Once time is frozen, Time.deltaTime is 0, so this block repeats every frame with the
			// timer stuck at or below zero; the tweens are asked to play forward again each frame.
			if(GameOverTimer<=0){


				Time.timeScale=0;
				Canvas.GetComponent<Canvas>().enabled=false;

				OverPanel.GetComponent<TweenAlpha>().PlayForward ();
				MainPanel.GetComponent<TweenAlpha>().PlayReverse ();

				GamePlaySound.GetComponent<AudioSource>().enabled=false;
				OverSound.GetComponent<AudioSource>().enabled=true;


				GameOverPanelLeftContents.GetComponent<TweenPosition>().PlayForward();
				GameOverPanelRightContents.GetComponent<TweenPosition>().PlayForward();

				// bannerShown and adShown make the rectangle banner and the interstitial show only
				// once per scene, even though this block repeats every frame while frozen.
				if(bannerShown==false){
					admob.Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
					bannerShown=true;
				}

				// The networks are tried in the order Heyzap, AdMob, Unity Ads, Vungle, and
				// StartApp is used when none of the others is ready, so adShown is set on the
				// first frozen frame. Each successful show is followed by loading the next ad.
				if(adShown==false){

					if(Heyzap.HZInterstitialAd.IsAvailable()){
						Heyzap.HZInterstitialAd.Show();
						Heyzap.HZInterstitialAd.Fetch();
						adShown=true;
					}
					else if (admob.Admob.Instance ().isInterstitialReady ()) {
						admob.Admob.Instance ().showInterstitial ();
						admob.Admob.Instance ().loadInterstitial ();
						adShown=true;
					}
					
					else if(UnityEngine.Advertisements.Advertisement.IsReady()){
						UnityEngine.Advertisements.Advertisement.Show();
						adShown=true;
					}

					else if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
						Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
						Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
						adShown=true;
					}
					else{
						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();
						adShown=true;
					}
				
				}
			} 

		}
		
		// Set by the parking logic above; like the game-over path, it waits out a delay (1 second
		// here) before freezing.
		if (_Complete == true) {

			
			if(GameCompleteTimer>0){
				GameCompleteTimer-=Time.deltaTime;
				admob.Admob.Instance ().removeBanner ("defaultBanner");
			}
			if(GameCompleteTimer<=0){


				Time.timeScale=0;
				Canvas.GetComponent<Canvas>().enabled=false;

				CompletePanel.GetComponent<TweenAlpha>().PlayForward ();
				MainPanel.GetComponent<TweenAlpha>().PlayReverse ();

				GamePlaySound.GetComponent<AudioSource>().enabled=false;
				CompleteSound.GetComponent<AudioSource>().enabled=true;

				CompletePanelLeftContents.GetComponent<TweenPosition>().PlayForward();
				CompletePanelRightContents.GetComponent<TweenPosition>().PlayForward();

				if(bannerShown==false){
					admob.Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
					bannerShown=true;
				}

				// This chain starts with Vungle and has no unconditional last branch, so when no
				// network is ready, adShown stays false and the check runs again on each frozen
				// frame until one is.
				if(adShown==false){

					if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID")){
						Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
						Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
						adShown=true;
					}
					else if (admob.Admob.Instance ().isInterstitialReady ()) {
						admob.Admob.Instance ().showInterstitial ();
						admob.Admob.Instance ().loadInterstitial ();
						adShown=true;
					}
					
					else if(UnityEngine.Advertisements.Advertisement.IsReady()){
						UnityEngine.Advertisements.Advertisement.Show();
						adShown=true;
					}
					else if(Heyzap.HZInterstitialAd.IsAvailable()){
						Heyzap.HZInterstitialAd.Show();
						Heyzap.HZInterstitialAd.Fetch();
						adShown=true;
					}
				
				}

				// Unlocks the next level by scene name: completing the scene named "7" writes 1
				// under "Level8". Scenes "1" to "19" are covered. The write repeats each frozen
				// frame with the same value.
				if(Application.loadedLevelName=="1")
				{
					PlayerPrefs.SetInt("Level2",1);
				}
				if(Application.loadedLevelName=="2")
				{
					PlayerPrefs.SetInt("Level3",1);
				}
				if(Application.loadedLevelName=="3")
				{
					PlayerPrefs.SetInt("Level4",1);
				}
				if(Application.loadedLevelName=="4")
				{
					PlayerPrefs.SetInt("Level5",1);
				}
				if(Application.loadedLevelName=="5")
				{
					PlayerPrefs.SetInt("Level6",1);
				}
				if(Application.loadedLevelName=="6")
				{
					PlayerPrefs.SetInt("Level7",1);
				}
				if(Application.loadedLevelName=="7")
				{
					PlayerPrefs.SetInt("Level8",1);
				}
				if(Application.loadedLevelName=="8")
				{
					PlayerPrefs.SetInt("Level9",1);
				}
				if(Application.loadedLevelName=="9")
				{
					PlayerPrefs.SetInt("Level10",1);
				}
				if(Application.loadedLevelName=="10")
				{
					PlayerPrefs.SetInt("Level11",1);
				}
				if(Application.loadedLevelName=="11")
				{
					PlayerPrefs.SetInt("Level12",1);
				}
				if(Application.loadedLevelName=="12")
				{
					PlayerPrefs.SetInt("Level13",1);
				}
				if(Application.loadedLevelName=="13")
				{
					PlayerPrefs.SetInt("Level14",1);
				}
				if(Application.loadedLevelName=="14")
				{
					PlayerPrefs.SetInt("Level15",1);
				}
				if(Application.loadedLevelName=="15")
				{
					PlayerPrefs.SetInt("Level16",1);
				}
				if(Application.loadedLevelName=="16")
				{
					PlayerPrefs.SetInt("Level17",1);
				}
				if(Application.loadedLevelName=="17")
				{
					PlayerPrefs.SetInt("Level18",1);
				}
				if(Application.loadedLevelName=="18")
				{
					PlayerPrefs.SetInt("Level19",1);
				}
				if(Application.loadedLevelName=="19")
				{
					PlayerPrefs.SetInt("Level20",1);
				}

			}
		
		}
	
	}

	/// <summary>
	/// Pausing stops all the countdowns, swaps in the rectangle banner and tries one interstitial
	/// on every press. It does not use adShown.
	/// </summary>
	public void PauseButton()
	{
		Time.timeScale = 0;
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
		if (Vungle.isAdvertAvailable ("YOUR_VUNGLE_PLACEMENT_ID")) {
			Vungle.playAd ("YOUR_VUNGLE_PLACEMENT_ID");
			Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
		}
		else if (admob.Admob.Instance ().isInterstitialReady ()) {
			admob.Admob.Instance ().showInterstitial ();
			admob.Admob.Instance ().loadInterstitial ();
		} 
		
		else if(UnityEngine.Advertisements.Advertisement.IsReady()){
			UnityEngine.Advertisements.Advertisement.Show();
		}
		else if(Heyzap.HZInterstitialAd.IsAvailable()){
			Heyzap.HZInterstitialAd.Show();
			Heyzap.HZInterstitialAd.Fetch();
		}
		// The Canvas is hidden while any overlay panel is up and re-enabled when play continues.
		Canvas.GetComponent<Canvas>().enabled=false;
		PausePanel.GetComponent<TweenAlpha>().PlayForward ();
		MainPanel.GetComponent<TweenAlpha>().PlayReverse ();

		PausePanelLeftContents.GetComponent<TweenPosition>().PlayForward();
		PausePanelRightContents.GetComponent<TweenPosition>().PlayForward();

	}

	public void ResumeButton()
	{
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
		// Restoring the time scale lets the clock, parking and end-state timers run again from
		// where the pause left them.
		Time.timeScale = 1;
		Canvas.GetComponent<Canvas>().enabled=true;
		PausePanel.GetComponent<TweenAlpha>().PlayReverse ();
		MainPanel.GetComponent<TweenAlpha>().PlayForward ();
		PausePanelLeftContents.GetComponent<TweenPosition>().PlayReverse();
		PausePanelRightContents.GetComponent<TweenPosition>().PlayReverse();
	}

	public void RestartButton()
	{

		admob.Admob.Instance ().removeBanner ("defaultBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
		// Reloading the scene runs Start again, which resets the static flags, the timers and the
		// time scale.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void NextLevelButton()
	{

		admob.Admob.Instance ().removeBanner ("defaultBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
		// Uses the build index, so the next level must follow this scene in the build order: from
		// index 5 it loads index 6.
		Application.LoadLevel (Application.loadedLevel+1);
	}



	public void HomeButton()
	{
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		// Scene 21 is the loading scene; it opens LevelToLoad, 0 being the menu.
		MainMenuScript.LevelToLoad = 0;
		Application.LoadLevel (21);
	}
	

	public void YesButton()
	{
		Application.Quit();
	}

	public void NoButton()
	{
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
		// Reverses what the Escape handler in Update set up.
		Time.timeScale = 1;
		Canvas.GetComponent<Canvas>().enabled=true;
		QuitPanel.GetComponent<TweenAlpha>().PlayReverse ();
		MainPanel.GetComponent<TweenAlpha>().PlayForward ();
		
		QuitGamePanelLeftContents.GetComponent<TweenPosition>().PlayReverse();
		QuitGamePanelRightContents.GetComponent<TweenPosition>().PlayReverse();
	}

	public void ControlsSelectionButton()
	{
		// Time stays frozen while the control selection panel is open, and
		// ControlSelectionCloseButton restores it.
		Time.timeScale = 0;
		Canvas.GetComponent<Canvas>().enabled=false;

		ControlSelectionPanel.GetComponent<TweenPosition>().PlayForward();
	}

	public void ControlSelectionCloseButton(){
		Time.timeScale = 1;
		Canvas.GetComponent<Canvas>().enabled=true;
		ControlSelectionPanel.GetComponent<TweenPosition>().PlayReverse();
	}

	public void SelectButtonControls()
	{
		// Each of the three selectors writes both RCC_Settings flags, so one choice fully replaces
		// the last. With both flags false, steering uses the on-screen buttons.
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
	}
	public void SelectSteeringControls()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
	}
	public void SelectTiltControls()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = true;
	}
}
