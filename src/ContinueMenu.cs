/*
 * On click, closes the bonus-purchased panel and shows the main menu buttons again.
 */
using UnityEngine;

public class ContinueMenu : MonoBehaviour
{
public GameObject bonusPurchasedUI;
public GameObject mainMenuButtons;

        void OnClick()
        {
            NGUITools.SetActive(bonusPurchasedUI, false);
            NGUITools.SetActive(mainMenuButtons, true);
	}
}
