// Stand-ins for the ad SDKs (AdMob plugin, Google Mobile Ads, Unity Ads, Heyzap, StartApp, Vungle):
// plain replacements with only the members that src/ calls. They print what they show; a load or
// fetch makes an ad ready and a show uses it up.
using System.Collections.Generic;
using UnityEngine;

// One network's cached interstitial.
class AdCache
{
	readonly string network;
	bool ready;

	public AdCache (string network) { this.network = network; }
	public bool Ready { get { return ready; } }
	public void Load () { ready = true; }

	public void Show ()
	{
		Engine.Log (network + (ready ? ": interstitial shown" : ": no ad loaded"));
		ready = false;
	}
}

namespace admob
{
	public enum AdPosition { TOP_LEFT, TOP_CENTER, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);
		public static readonly AdSize MediumRectangle = new AdSize (300, 250);
		readonly int width, height;

		public AdSize (int width, int height) { this.width = width; this.height = height; }
		public override string ToString () { return width + "x" + height; }
	}

	public class Admob
	{
		static readonly Admob instance = new Admob ();
		readonly AdCache interstitial = new AdCache ("AdMob");
		// What each banner on screen shows, by its name.
		public readonly Dictionary<string, string> banners = new Dictionary<string, string> ();

		public static Admob Instance () { return instance; }
		public void initAdmob (string bannerId, string interstitialId) { Engine.Log ("AdMob: started with " + bannerId + ", " + interstitialId); }
		public void loadInterstitial () { interstitial.Load (); }
		public bool isInterstitialReady () { return interstitial.Ready; }
		public void showInterstitial () { interstitial.Show (); }

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string name)
		{
			Show (name, "banner " + size + " " + position);
		}

		public void showNativeBannerRelative (AdSize size, AdPosition position, int marginY, string adId, string name)
		{
			Show (name, "native " + adId + " " + size + " " + position);
		}

		public void removeBanner (string name)
		{
			if (banners.Remove (name))
				Engine.Log ("AdMob: " + name + " removed");
		}

		public void removeNativeBanner (string name) { removeBanner (name); }

		void Show (string name, string what)
		{
			banners[name] = what;
			Engine.Log ("AdMob: " + name + " shows " + what);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class AdLoader
	{
		string adUnitId, templateId;

		public class Builder
		{
			readonly AdLoader loader = new AdLoader ();

			public Builder (string adUnitId) { loader.adUnitId = adUnitId; }
			public Builder ForCustomNativeAd (string templateId) { loader.templateId = templateId; return this; }
			public AdLoader Build () { return loader; }
		}

		/// <summary>
		/// LoadAd only prints here. In Google Mobile Ads it sends the request and later raises the
		/// loader's loaded or failed event; this class raises neither.
		/// </summary>
		public void LoadAd (AdRequest request) { Engine.Log ("Google Mobile Ads: native ad " + templateId + " asked of " + adUnitId); }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static readonly AdCache ad = new AdCache ("Unity Ads");

		/// <summary>
		/// Here Initialize makes an ad ready at once. The Unity Ads SDK loads its ads in the
		/// background, so IsReady can stay false for a while after Initialize.
		/// </summary>
		public static void Initialize (string gameId) { Engine.Log ("Unity Ads: started with " + gameId); ad.Load (); }
		public static bool IsReady () { return ad.Ready; }
		public static void Show () { ad.Show (); }
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start (string publisherId, int options) { Engine.Log ("Heyzap: started with " + publisherId); }
	}

	public static class HZInterstitialAd
	{
		static readonly AdCache ad = new AdCache ("Heyzap");

		public static void Fetch () { ad.Load (); }
		public static bool IsAvailable () { return ad.Ready; }
		public static void Show () { ad.Show (); }
	}

	public static class HZIncentivizedAd
	{
		static readonly AdCache ad = new AdCache ("Heyzap rewarded");

		public static void Fetch () { ad.Load (); }
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		static readonly AdCache ad = new AdCache ("StartApp");

		public static void init () { Engine.Log ("StartApp: started"); }
		public static void loadAd () { ad.Load (); }
		public static void showSplash () { Engine.Log ("StartApp: splash shown"); }
		public static void showAd () { ad.Show (); }
	}
}

// Only a placement given to init can load an ad.
public static class Vungle
{
	static readonly Dictionary<string, AdCache> placements = new Dictionary<string, AdCache> ();

	public static void init (string appId, string[] placementIds)
	{
		Engine.Log ("Vungle: started " + appId + " with " + string.Join (", ", placementIds));
		foreach (var id in placementIds)
			if (!placements.ContainsKey (id))
				placements[id] = new AdCache ("Vungle " + id);
	}

	public static void loadAd (string placementId)
	{
		if (placements.TryGetValue (placementId, out var ad))
			ad.Load ();
		else
			Engine.Log ("Vungle: " + placementId + " was not started");
	}

	public static bool isAdvertAvailable (string placementId) { return placements.TryGetValue (placementId, out var ad) && ad.Ready; }

	public static void playAd (string placementId)
	{
		if (placements.TryGetValue (placementId, out var ad))
			ad.Show ();
		else
			Engine.Log ("Vungle: " + placementId + " was not started");
	}
}
