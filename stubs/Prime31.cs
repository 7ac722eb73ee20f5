// Stand-in for the Prime31 AdMob and Chartboost Android plugins: no network. A request or cache
// call makes that ad ready and showing it uses it up; banners are created and destroyed. Each
// remembers what it was asked, in calls, so a test can read it.
using System.Collections.Generic;

namespace Prime31
{
	public static class AdMobAndroid
	{
		public static readonly List<string> calls = new List<string>();
		static bool interstitialReady;
		public static bool bannerShown;

		internal static void Clear()
		{
			calls.Clear();
			interstitialReady = false;
			bannerShown = false;
		}

		public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			calls.Add("createBanner " + type + " " + placement);
			bannerShown = true;
		}

		public static void destroyBanner()
		{
			calls.Add("destroyBanner");
			bannerShown = false;
		}

		public static void requestInterstitial(string adUnitId)
		{
			calls.Add("requestInterstitial");
			interstitialReady = true;
		}

		public static bool isInterstitialReady()
		{
			return interstitialReady;
		}

		public static void displayInterstitial()
		{
			calls.Add("displayInterstitial");
			interstitialReady = false;
		}
	}

	public static class ChartboostAndroid
	{
		public static readonly List<string> calls = new List<string>();
		static readonly HashSet<string> cached = new HashSet<string>();

		internal static void Clear()
		{
			calls.Clear();
			cached.Clear();
		}

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			calls.Add("init");
		}

		public static void cacheInterstitial(string location)
		{
			calls.Add("cacheInterstitial " + location);
			cached.Add("interstitial " + location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cached.Contains("interstitial " + location);
		}

		public static void showInterstitial(string location)
		{
			calls.Add("showInterstitial " + location);
			cached.Remove("interstitial " + location);
		}

		public static void cacheMoreApps(string location)
		{
			calls.Add("cacheMoreApps " + location);
			cached.Add("moreApps " + location);
		}

		public static bool hasCachedMoreApps(string location)
		{
			return cached.Contains("moreApps " + location);
		}

		public static void showMoreApps(string location)
		{
			calls.Add("showMoreApps " + location);
			cached.Remove("moreApps " + location);
		}
	}
}
