/*
 * On click, returns to the main menu by hiding the story and dash logos and buttons and this back
 * button, then showing the main buttons, main logo and worm.
 */
using UnityEngine;

public class BackToMainButton : MonoBehaviour
{
public GameObject logoStory;
public GameObject logoDash;
public GameObject dashButton;
public GameObject storyButton;
public GameObject mainMenuButtons;
public GameObject thisBackButton;
public GameObject logoMain;
public GameObject worm;

        void OnClick()
        {

        NGUITools.SetActive(logoStory, false);
        NGUITools.SetActive(logoDash, false);
        NGUITools.SetActive(storyButton, false);
        NGUITools.SetActive(dashButton, false);
        NGUITools.SetActive(mainMenuButtons, true);
        NGUITools.SetActive(thisBackButton, false);
        NGUITools.SetActive(logoMain, true);
        NGUITools.SetActive(worm, true);
	}
}
