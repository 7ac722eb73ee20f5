/*
 * On click, hides the main menu buttons, worm and logo. It shows the story and dash play buttons,
 * their logos and the back button, which MenuStartup hides at start.
 */
using UnityEngine;

public class MenuButton_Play : MonoBehaviour
{
	public GameObject menuButtons;
	public GameObject worm,logo;
	
	public GameObject buttonPlayStory,buttonPlayDash,logoStory,logoDash,mainBackButton;
	
	void OnClick()
	{
		NGUITools.SetActive(menuButtons,false);
		NGUITools.SetActive(worm,false);
		NGUITools.SetActive(logo,false);
		
		NGUITools.SetActive(buttonPlayStory,true);
		NGUITools.SetActive(buttonPlayDash,true);
		NGUITools.SetActive(logoStory,true);
		NGUITools.SetActive(logoDash,true);
		NGUITools.SetActive(mainBackButton,true);
	}
}
