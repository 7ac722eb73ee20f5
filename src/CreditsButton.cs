/*
 * On click, shows the credits panel and hides the worm and the main UI.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour
{

public GameObject creditsUI;
public GameObject mainUI;
public GameObject worm;

        void OnClick()
        {

		
            NGUITools.SetActive(creditsUI, true);
            NGUITools.SetActive(worm, false); 
            NGUITools.SetActive(mainUI, false);
        }
}
