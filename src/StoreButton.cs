/*
 * The object named FullGameButton opens a fixed store link. Any other button shows Chartboost
 * more-apps content through PluginsManager.instance.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour
{
    void OnClick()
    {
        if(gameObject.name.Equals("FullGameButton"))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.peldator.AppleAvengers");
        }
        else
        {
            PluginsManager.instance.ShowMoreApps();
        }
    }
}
