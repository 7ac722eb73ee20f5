/*
 * Runs AdMob and Chartboost ads from one persistent object. Awake keeps the first instance and
 * registers a scene-loaded handler. Each load re-caches ads. When scene 2 loads, the handler
 * removes the banner and shows an interstitial; scenes 13 and 14 get a banner. Escape or Home
 * quits from any scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Survives scene loads through DontDestroyOnLoad. StoreButton reaches it through instance, which
/// points at the first copy; a copy awakened when its scene is loaded again destroys itself.
/// </summary>
public class PluginsManager : MonoBehaviour
{
	public static PluginsManager instance;
	
	void Awake()
	{
		if(instance != null)
		{
			Destroy(this);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
		// Only the kept instance subscribes, so the handler runs once per load.
		SceneManager.sceneLoaded += SceneManager_sceneLoaded;
	}
	
	void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
	{
		CacheAds();
		
		if(SceneManager.GetActiveScene().buildIndex == 2)
		{
			// Removes the banner shown in scenes 13 and 14 before the interstitial appears.
			Prime31.AdMobAndroid.destroyBanner();
			ShowInterstitial();
		}
		
		if(SceneManager.GetActiveScene().buildIndex == 13 || SceneManager.GetActiveScene().buildIndex == 14)
		{
			DisplayBanner();
		}
	}

	void Start()
	{
		InitializeAds();
	}
	
	void InitializeAds()
	{
		Prime31.ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
		
		CacheAds();
	}
	
	public void DisplayBanner()
	{
		Prime31.AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
	}
	
	public void CacheAds()
	{
		Prime31.ChartboostAndroid.cacheMoreApps("Default");
		Prime31.ChartboostAndroid.cacheInterstitial("default");
		Prime31.AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}
	
	public void ShowInterstitial()
	{
		// AdMob goes first, and Chartboost is tried only if no AdMob interstitial is ready. If
		// neither has one, nothing is shown.
		if(Prime31.AdMobAndroid.isInterstitialReady())
		{
			Prime31.AdMobAndroid.displayInterstitial();
		}
		else if(Prime31.ChartboostAndroid.hasCachedInterstitial("default"))
		{
			Prime31.ChartboostAndroid.showInterstitial("default");
		}
	}
	
	public void ShowMoreApps()
	{
		if(Prime31.ChartboostAndroid.hasCachedMoreApps("Default"))
		{
			Prime31.ChartboostAndroid.showMoreApps("Default");
		}
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			Application.Quit();
		}
	}
}
