/*
 * On click, opens the how-to-play panel and hides the main menu, its background, the worm and the
 * logo.
 */
using UnityEngine;

public class HowToPlayButton : MonoBehaviour
{

public GameObject howToPlay;
public GameObject mainMenu;
public GameObject menuBG;
public GameObject worm;
public GameObject logo;

        void OnClick()
        {
            NGUITools.SetActive(mainMenu, false);
            NGUITools.SetActive(howToPlay, true); 
            NGUITools.SetActive(worm, false);
            NGUITools.SetActive(menuBG, false);
            NGUITools.SetActive(logo, false);
        }
}
