/*
 * When enabled, gives the UIRoot on this object a fixed manual height chosen by exact screen
 * width; any unlisted width leaves UIRoot's settings as they were.
 */
using UnityEngine;

public class CollectiblesResize3GS : MonoBehaviour
{
    

    void OnEnable()
    {
       // Widths map as follows: 480 to 640; 1024 and 854 to 580; 1280, 2560 and 800 to 600; 1920
       // to 650; and 960 to 540.
       if(Screen.width ==480)
        {
            // With automatic sizing off, UIRoot sizes the UI from manualHeight instead of the
            // actual screen height.
            GetComponent<UIRoot>().automatic = false;
           GetComponent<UIRoot>().manualHeight = 640;
        
            
         }
         else if(Screen.width ==1024)
        {
            GetComponent<UIRoot>().automatic = false;
                        GetComponent<UIRoot>().manualHeight = 580;

        }
        else if(Screen.width ==1280 || Screen.width == 2560)
        {
            GetComponent<UIRoot>().automatic = false;
                        GetComponent<UIRoot>().manualHeight = 600;

        }
            else if(Screen.width ==1920)
        {
            GetComponent<UIRoot>().automatic = false;
                        GetComponent<UIRoot>().manualHeight = 650;

        }
            else if(Screen.width ==800)
        {
            GetComponent<UIRoot>().automatic = false;
                        GetComponent<UIRoot>().manualHeight = 600;

        }
            else if(Screen.width ==854)
        {
            GetComponent<UIRoot>().automatic = false;
                        GetComponent<UIRoot>().manualHeight = 580;

        }
         else if(Screen.width ==960)
        {
            
            GetComponent<UIRoot>().automatic = false;
                        GetComponent<UIRoot>().manualHeight = 540;

        }
    }

}
