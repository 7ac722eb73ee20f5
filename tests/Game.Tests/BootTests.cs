/*
 * Each test registers scene builders, loads one and advances simulated time. It then checks the
 * active build index, which objects survived, and the ad call logs, which are cleared before each
 * scene load so a check sees only that load's calls.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Rig;

public class BootTests : StandInTest
{
	[Fact]
	public void SplashLoadsTheMenuAfterOneSecondAndKeepsPersistentObjects()
	{
		GameObject kept = null, dropped = null;
		StandIn.Scene(0, "Splash", () =>
		{
			Make("Splash").AddComponent<FadeOutSplashScreen>();
			kept = Make("Music");
			kept.AddComponent<DontDestroyOnLoad>();
			dropped = Make("Logo");
		});
		StandIn.Load(0);

		// The splash must still be showing at 0.9 s and gone by 1.02 s, and it moves to build
		// index 2, not 1.
		StandIn.Run(0.9f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		StandIn.Run(0.12f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		// Music, marked DontDestroyOnLoad, outlives the splash scene; Logo is destroyed with it
		// and so tests false.
		Assert.True(kept);
		Assert.False(dropped);
	}

	[Fact]
	public void AdsFollowTheScenesStoreButtonsOpenTheStoreOrMoreAppsAndEscapeQuits()
	{
		StandIn.Scene(0, "Splash", () => Make("Plugins").AddComponent<PluginsManager>());
		StandIn.Scene(2, "MainMenu", () =>
		{
			Make("FullGameButton").AddComponent<StoreButton>();
			Make("MoreGames").AddComponent<StoreButton>();
		});
		StandIn.Load(0);
		StandIn.Frame();
		// GetRange(2, 3) skips the first two logged calls and checks the next three in order.
		Assert.Equal(new[] { "init", "cacheMoreApps Default", "cacheInterstitial default" }, ChartboostAndroid.calls.GetRange(2, 3));

		AdMobAndroid.calls.Clear();
		SceneManager.LoadScene(2);
		StandIn.Frame();
		Assert.Equal(new[] { "requestInterstitial", "destroyBanner", "displayInterstitial" }, AdMobAndroid.calls);
		GameObject.Find("FullGameButton").SendMessage("OnClick");
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Assert.Single(StandIn.OpenedUrls));
		GameObject.Find("MoreGames").SendMessage("OnClick");
		Assert.Equal("showMoreApps Default", ChartboostAndroid.calls[ChartboostAndroid.calls.Count - 1]);

		AdMobAndroid.calls.Clear();
		// Scene 13 shows a bottom smart banner instead of destroying it and showing the
		// interstitial as the menu does.
		SceneManager.LoadScene(13);
		StandIn.Frame();
		Assert.Equal(new[] { "requestInterstitial", "createBanner smartBanner BottomCenter" }, AdMobAndroid.calls);
		Assert.False(StandIn.QuitRequested);
		StandIn.Hold(KeyCode.Escape);
		StandIn.Frame();
		Assert.True(StandIn.QuitRequested);
	}

	[Fact]
	public void ReturningToTheMenuThatHoldsTheAdsManagerCachesAndShowsAdsOnce()
	{
		// Here the PluginsManager belongs to the menu scene itself, so coming back builds it
		// again; the exact sequence shows each call happens once.
		StandIn.Scene(2, "MainMenu", () => Make("Plugins").AddComponent<PluginsManager>());
		StandIn.Load(2);
		StandIn.Frame();
		Assert.Contains("displayInterstitial", AdMobAndroid.calls);
		SceneManager.LoadScene(3);
		StandIn.Frame();

		AdMobAndroid.calls.Clear();
		SceneManager.LoadScene(2);
		StandIn.Frame();
		Assert.Equal(new[] { "requestInterstitial", "destroyBanner", "displayInterstitial" }, AdMobAndroid.calls);
	}
}
