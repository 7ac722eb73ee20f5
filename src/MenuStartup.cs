/*
 * Puts the menu scene into its opening state, with only the menu buttons left visible. It hides
 * the world select, world assets, progress markers, tutorial, loading screen, credits and dash
 * panels, and the play-choice controls.
 */
using UnityEngine;

public class MenuStartup : MonoBehaviour {
	
	public GameObject worldSelect;
	public GameObject[] worldAssets;
	
	public GameObject menuButtons;
	public GameObject babyGreens;
	public GameObject yellowSeeds;
	
	public GameObject howToPlay;
	public GameObject loadingScreen;
	public GameObject creditsUI;
	
	public GameObject dashUI;
	
	public GameObject playStoryButton,playDashButton,playStoryLogo,playStoryDash,mainBackButton;
	
	void Awake()
	{	
		// Awake runs before any Start, so time runs normally here even if the previous scene left
		// timeScale at another value.
		Time.timeScale = 1;
	}
	// Use this for initialization
	void Start ()
	{
		NGUITools.SetActive(babyGreens,false);
		NGUITools.SetActive(yellowSeeds,false);
		
		NGUITools.SetActive(howToPlay,false);
		NGUITools.SetActive(loadingScreen,false);
		
		NGUITools.SetActive(menuButtons,true);
		NGUITools.SetActive(worldSelect,false);
		
		foreach(GameObject worldAsset in worldAssets)
		{
			worldAsset.SetActive(false);
		}
		
		NGUITools.SetActive(creditsUI,false);
		
		NGUITools.SetActive(dashUI,false);
		
		NGUITools.SetActive(playStoryButton,false);
		NGUITools.SetActive(playDashButton,false);
		NGUITools.SetActive(playStoryLogo,false);
		NGUITools.SetActive(playStoryDash,false);
		NGUITools.SetActive(mainBackButton,false);
	}


}
