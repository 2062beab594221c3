/*
 * Runs the main menu. Start puts the panels in their opening state, restores the saved volume,
 * initializes the ad networks and shows a banner. Update then copies the slider into the audio
 * volume and PlayerPrefs every frame, and hides the lock sprite of each level whose PlayerPrefs
 * key LevelN is 1. The button handlers switch panels by playing their tweens forward or in
 * reverse. They move the AdMob banner by removing it and showing it again under the name
 * defaultBanner at a new size or place. Level selection stores the chosen number in static
 * LevelToLoad and loads scene index 21 for every level.
 */
using UnityEngine;
using admob;
using Heyzap;
using StartApp;

public class MainMenuScript : MonoBehaviour {
	
	public UIPanel MainMenuPanel;
	public UIPanel LevelsPanel1;
	public UIPanel LevelsPanel2;
	public UIPanel QuitPanel;
	public UIWidget SettingsPanel;
	public UISlider soundSlider;
	/// <summary>
	/// Copy of the slider value, refreshed each frame by Update before being applied and saved.
	/// </summary>
	public float soundValue;
	
	/// <summary>
	/// Each lockN sprite covers level N and is hidden once PlayerPrefs LevelN equals 1. There is no
	/// lock1 because SelectLevel1 needs no unlock.
	/// </summary>
	public UISprite lock2;
	public UISprite lock3;
	public UISprite lock4;
	public UISprite lock5;
	public UISprite lock6;
	public UISprite lock7;
	public UISprite lock8;
	public UISprite lock9;
	public UISprite lock10;
	public UISprite lock11;
	public UISprite lock12;
	public UISprite lock13;
	public UISprite lock14;
	public UISprite lock15;
	public UISprite lock16;
	public UISprite lock17;
	public UISprite lock18;
	public UISprite lock19;
	public UISprite lock20;
	
	/// <summary>
	/// Static, so the chosen level survives the scene change made by Application.LoadLevel. The
	/// SelectLevel methods set it to 1 through 20.
	/// </summary>
	public static int LevelToLoad;
	
	void Start () 
	{
		// Removed at once on entering the menu, then shown again as a medium rectangle at the end
		// of Start, after the ad networks are set up.
		Admob.Instance().removeBanner("defaultBanner");
		// Opening state: the main menu fades in while both level pages fade out and the quit panel
		// slides back.
		MainMenuPanel.GetComponent<TweenAlpha>().PlayForward();
		LevelsPanel1.GetComponent<TweenAlpha>().PlayReverse();
		LevelsPanel2.GetComponent<TweenAlpha>().PlayReverse();
		QuitPanel.GetComponent<TweenPosition>().PlayReverse();
		// With no saved VOLUME, the slider starts at 0.75. Update saves that value on the first
		// frame, so the key exists from then on.
		if(PlayerPrefs.HasKey("VOLUME"))
		{
			soundSlider.value = PlayerPrefs.GetFloat("VOLUME");
		}
		else
		{
			soundSlider.value = 0.75f;
		}
		
		Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
		Admob.Instance().loadInterstitial();
		
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
		
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		
		HZIncentivizedAd.Fetch();
		HZInterstitialAd.Fetch();

		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		string[] placementIds = {"YOUR_VUNGLE_PLACEMENT_ID"};
		Vungle.init("YOUR_VUNGLE_APP_ID", placementIds);
		Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
		
		// StartApp's splash comes after its init and loadAd above, and the banner uses the AdMob
		// setup made a few lines earlier.
		StartAppWrapper.showSplash();
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Applied and saved every frame, even when the slider has not moved, so the saved volume
		// always matches the slider.
		soundValue = soundSlider.value;
		AudioListener.volume = soundValue;
		PlayerPrefs.SetFloat("VOLUME", soundValue);

		// GetInt returns 0 for a missing key, so a level never unlocked keeps its lock. Alpha is
		// only ever set to 0 here, so a lock hidden once stays hidden while the menu runs.
		if(PlayerPrefs.GetInt("Level2")==1)
		{
			lock2.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level3")==1)
		{
			lock3.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level4")==1)
		{
			lock4.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level5")==1)
		{
			lock5.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level6")==1)
		{
			lock6.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level7")==1)
		{
			lock7.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level8")==1)
		{
			lock8.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level9")==1)
		{
			lock9.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level10")==1)
		{
			lock10.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level11")==1)
		{
			lock11.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level12")==1)
		{
			lock12.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level13")==1)
		{
			lock13.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level14")==1)
		{
			lock14.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level15")==1)
		{
			lock15.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level16")==1)
		{
			lock16.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level17")==1)
		{
			lock17.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level18")==1)
		{
			lock18.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level19")==1)
		{
			lock19.alpha=0f;
		}
		if(PlayerPrefs.GetInt("Level20")==1)
		{
			lock20.alpha=0f;
		}
		
	}
	
	/// <summary>
	/// Leaves the first level page, and the banner returns to the medium rectangle used on the main
	/// menu.
	/// </summary>
	public void BackToMainButton1()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
		LevelsPanel1.GetComponent<TweenAlpha>().PlayReverse();
		MainMenuPanel.GetComponent<TweenAlpha>().PlayForward();
	}
	public void BackToMainButton2()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
		LevelsPanel2.GetComponent<TweenAlpha>().PlayReverse();
		MainMenuPanel.GetComponent<TweenAlpha>().PlayForward();
	}
	/// <summary>
	/// Paging between the level pages swaps the two fades and leaves the banner as it is.
	/// </summary>
	public void NextLevelPanelButton()
	{
		LevelsPanel2.GetComponent<TweenAlpha>().PlayForward();
		LevelsPanel1.GetComponent<TweenAlpha>().PlayReverse();
	}	
	public void PreviousLevelPanelButton()
	{
		LevelsPanel2.GetComponent<TweenAlpha>().PlayReverse();
		LevelsPanel1.GetComponent<TweenAlpha>().PlayForward();
	}	
	public void QuitGameYesButton()
	{
		Application.Quit();
	}
	public void QuitGameNoButton()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
		// Declining to quit slides the panel back and restores the medium rectangle banner.
		QuitPanel.GetComponent<TweenPosition>().PlayReverse();
	}
	public void LowQualityButton()
	{
		// 0, 2 and 5 are indices into the project's quality levels; which setting each one picks
		// depends on the project's quality list.
		QualitySettings.SetQualityLevel(0);
	}
	public void MediumQualityButton()
	{
		QualitySettings.SetQualityLevel(2);
	}
	public void HighQualityButton()
	{
		QualitySettings.SetQualityLevel(5);
	}
	public void PrivacyPolicyLink()
	{
		Application.OpenURL("https://privacy.example/privacy-policy/");
	}
	public void SettingsButton()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
		// Opening settings changes the banner to a standard banner at top centre, and
		// SettingsCloseButton restores the medium rectangle.
		SettingsPanel.GetComponent<TweenPosition>().PlayForward();
	}
	public void SettingsCloseButton()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
		SettingsPanel.GetComponent<TweenPosition>().PlayReverse();
	}
	public void RateUsButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busparking");
	}
	
	public void MoreGamesButton()
	{	
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en");
	}
	public void PlayGameButton()
	{
		Admob.Instance().removeBanner("defaultBanner");
		// The level pages get a 320 by 50 banner at top right while the menu fades out and page
		// one fades in.
		Admob.Instance().showBannerRelative(new AdSize (320, 50), AdPosition.TOP_RIGHT, 0, "defaultBanner");
		MainMenuPanel.GetComponent<TweenAlpha>().PlayReverse();
		LevelsPanel1.GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void SelectLevel1()
	{
		Admob.Instance().removeBanner("defaultBanner");
		LevelToLoad = 1;
		// Scene index 21 is loaded for every level, and only LevelToLoad tells which level was
		// picked. Level 1 needs no unlock key.
		Application.LoadLevel(21);
	}
	public void SelectLevel2()
	{
		// The banner is removed before the unlock check, so tapping a locked level (LevelN not 1)
		// removes it and stays on the menu. SelectLevel3 to SelectLevel20 follow the same pattern.
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level2")==1)
		{
			LevelToLoad = 2;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel3()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level3")==1)
		{
			LevelToLoad = 3;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel4()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level4")==1)
		{
			LevelToLoad = 4;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel5()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level5")==1)
		{
			LevelToLoad = 5;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel6()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level6")==1)
		{
			LevelToLoad = 6;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel7()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level7")==1)
		{
			LevelToLoad = 7;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel8()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level8")==1)
		{
			LevelToLoad = 8;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel9()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level9")==1)
		{
			LevelToLoad = 9;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel10()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level10")==1)
		{
			LevelToLoad = 10;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel11()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level11")==1)
		{
			LevelToLoad = 11;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel12()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level12")==1)
		{
			LevelToLoad = 12;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel13()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level13")==1)
		{
			LevelToLoad = 13;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel14()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level14")==1)
		{
			LevelToLoad = 14;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel15()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level15")==1)
		{
			LevelToLoad = 15;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel16()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level16")==1)
		{
			LevelToLoad = 16;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel17()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level17")==1)
		{
			LevelToLoad = 17;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel18()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level18")==1)
		{
			LevelToLoad = 18;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel19()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level19")==1)
		{
			LevelToLoad = 19;
			Application.LoadLevel(21);
		}
	}
	public void SelectLevel20()
	{
		Admob.Instance().removeBanner("defaultBanner");
		if(PlayerPrefs.GetInt("Level20")==1)
		{
			LevelToLoad = 20;
			Application.LoadLevel(21);
		}
	}
	
	public void QuitButton()
	{
		// The Vungle ad plays only if one is available, and the quit panel opens either way. The
		// placement is reloaded right after playing.
		if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
				{
					Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID"); 
					Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
				}
		QuitPanel.GetComponent<TweenPosition>().PlayForward();
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
	}
}
