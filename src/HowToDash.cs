/*
 * On click, swaps the background for the dash background, hides every dash button, disables
 * MenuButtonLock on the game manager, and finally hides this button.
 */
using UnityEngine;

public class HowToDash : MonoBehaviour
{
	
public GameObject BG;
public GameObject dashBG;
public GameObject[] dashButtons;
public GameObject gameManager;

void OnClick()
    {
    NGUITools.SetActive(BG, false);
    foreach(GameObject dashButton in dashButtons)
        {
        dashButton.SetActive(false);
        }
    NGUITools.SetActive(dashBG, true);
    gameManager.GetComponent<MenuButtonLock>().enabled = false;
    NGUITools.SetActive(this.gameObject,false);
    }

}
