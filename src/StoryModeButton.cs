/*
 * Opens the world select from the play-choice screen by showing it with the dash background and
 * refreshing the progress markers. It then hides the menu background, logos, back button,
 * how-to-dash background and both play buttons.
 */
using UnityEngine;

public class StoryModeButton : MonoBehaviour {

	public GameObject menuBG, logoDash, logoStory,buttonPlayStory,buttonPlayDash,worldSelectUI,mainBackButton,howToDashBG,dashBG;
	void OnClick()
	{
		NGUITools.SetActive(worldSelectUI,true);
		NGUITools.SetActive(dashBG,true);
		// Needs an object tagged GameController that carries MenuButtonLock. The refresh runs
		// right after the world select is shown.
		GameObject.FindWithTag("GameController").GetComponent<MenuButtonLock>().UpdateUserStatus();
		
		NGUITools.SetActive(menuBG,false);
		NGUITools.SetActive(logoDash,false);
		NGUITools.SetActive(logoStory,false);
		NGUITools.SetActive(mainBackButton,false);
		NGUITools.SetActive(howToDashBG,false);
		
		NGUITools.SetActive(buttonPlayStory,false);
		NGUITools.SetActive(buttonPlayDash,false);
	}
}
