/*
 * Sets up five ad networks when the component starts and offers public methods that either show an
 * ad from one named network or pick the first network reporting an ad ready. Each show is followed
 * by a load or fetch on the same network, so a fresh ad is queued for the next request.
 * GameOverAds checks Heyzap, AdMob, Unity Ads and Vungle in that order, while LevelCompleteAds and
 * PauseGameAds check Unity Ads, Vungle, AdMob and Heyzap. In all three, StartApp is the last
 * branch and has no readiness check, so every call ends in a show request. The ID fields are set
 * in the Inspector and read by Start and the Vungle calls.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using admob;
using Heyzap;
using StartApp;


public class GambitADS : MonoBehaviour {

	public string unityID;

	public string admobBannerID;

	public string admobInterID;

	public string heyzapId;
	
	public string vungleAppID;

	public string vunglePlacementID;

	/// <summary>
	/// Set true by every branch of GameOverAds and LevelCompleteAds.
	/// </summary>
	bool adShown;

	// Use this for initialization
	void Start () {

		//Admob

		Admob.Instance().initAdmob(admobBannerID, admobInterID);

		// Preloads an interstitial so AdmobInter and the readiness checks below can find one on
		// the first call.
		Admob.Instance().loadInterstitial();

		//unity

		UnityEngine.Advertisements.Advertisement.Initialize (unityID);

		//heyzap

		HeyzapAds.Start (heyzapId, 0);

		HZInterstitialAd.Fetch ();

		//Startapp

		StartAppWrapper.init();

		StartAppWrapper.loadAd();

		StartAppWrapper.showSplash();

		//vungle

		string[] placementIds = {vunglePlacementID};

		// Vungle is given its placements up front, and the list holds only vunglePlacementID, the
		// one placement every later Vungle call uses.
		Vungle.init(vungleAppID, placementIds);

		Vungle.loadAd(vunglePlacementID);

	}

	private void LoadCustomNativeTemplateAd() 
	{
		AdLoader adLoader = new AdLoader.Builder(string.Empty).ForCustomNativeAd(string.Empty).Build();

		// Send the request to load the ad.
		adLoader.LoadAd(new AdRequest.Builder().Build());
	}

	public void AdmobInter()
	{
		Admob.Instance().showInterstitial();
		Admob.Instance().loadInterstitial();
	}

	public void AdmobBanner()
	{
		// The name defaultBanner is the key MainMenuScript passes to removeBanner, so either class
		// can replace this banner.
		Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
	}

	public void AdmobNative()
	{
		// Shown under the name Banner, which RemoveAdmobNative must pass to take it down.
		Admob.Instance().showNativeBannerRelative(new admob.AdSize (640, 350), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_ID", "Banner");
	}

	public void RemoveAdmobNative()
	{
		Admob.Instance().removeNativeBanner("Banner");
	}

	public void Unity()
	{
		// Unlike the chained methods, this calls Show without first checking IsReady.
		UnityEngine.Advertisements.Advertisement.Show ();
	}

	public void Heyzap()
	{
		HZInterstitialAd.Show ();
		HZInterstitialAd.Fetch ();
	}

	public void StartApp()
	{
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}

	public void VungleAD()
	{
		Vungle.playAd(vunglePlacementID);
		Vungle.loadAd(vunglePlacementID);
	}

	public void GameOverAds()
	{
		if (HZInterstitialAd.IsAvailable()) 
		{
			HZInterstitialAd.Show ();
			HZInterstitialAd.Fetch ();
			adShown=true;
		}

		else if (Admob.Instance ().isInterstitialReady ())
		{
			Admob.Instance ().showInterstitial ();
			Admob.Instance ().loadInterstitial ();
			adShown = true;
		}

		else if (UnityEngine.Advertisements.Advertisement.IsReady())
		{
		UnityEngine.Advertisements.Advertisement.Show ();
			adShown = true;
	    }

		else if(Vungle.isAdvertAvailable(vunglePlacementID))
		{
			Vungle.playAd(vunglePlacementID);
			Vungle.loadAd(vunglePlacementID);
			adShown=true;
		}

		else
       {
			StartAppWrapper.showAd();
			StartAppWrapper.loadAd();
		 adShown = true;
		}
	}

	public void LevelCompleteAds()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady()) 
		{
			UnityEngine.Advertisements.Advertisement.Show ();
			adShown = true;
		}

		else if (Vungle.isAdvertAvailable(vunglePlacementID))
		{
			Vungle.playAd(vunglePlacementID);
			Vungle.loadAd(vunglePlacementID);
			adShown = true;
		}

		else if (Admob.Instance ().isInterstitialReady ())
		{
			Admob.Instance ().showInterstitial ();
			Admob.Instance ().loadInterstitial ();
			adShown = true;
		}

		else if (HZInterstitialAd.IsAvailable()) 
		{
			HZInterstitialAd.Show ();
			HZInterstitialAd.Fetch ();
			adShown=true;
		}

	
		else
		{
			StartAppWrapper.showAd();
			StartAppWrapper.loadAd();
			adShown = true;
		}
	}

    /// <summary>
    /// Same order as LevelCompleteAds, but leaves adShown unchanged.
    /// </summary>
    public void PauseGameAds()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady()) 
		{
		UnityEngine.Advertisements.Advertisement.Show ();
		
		}

		else if (Vungle.isAdvertAvailable(vunglePlacementID))
		{
			Vungle.playAd(vunglePlacementID);
			Vungle.loadAd(vunglePlacementID);
		}


		else if (Admob.Instance ().isInterstitialReady ())
		{
			Admob.Instance ().showInterstitial ();
			Admob.Instance ().loadInterstitial ();
			
		}

		else if (HZInterstitialAd.IsAvailable()) 
		{
			HZInterstitialAd.Show ();
			HZInterstitialAd.Fetch ();

		}
	
		else
		{
			StartAppWrapper.showAd();
			StartAppWrapper.loadAd();

		}

	}

}
