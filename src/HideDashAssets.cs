/*
 * Every frame while active, hides three dash buttons and the dash lock and disables
 * MenuButtonLock, so they stay hidden; dashButtons needs at least three entries.
 */
using UnityEngine;

public class HideDashAssets : MonoBehaviour
{

public GameObject[] dashButtons;
public GameObject gameManager;
public GameObject dashLock;

void LateUpdate()
    {
    if(gameObject.activeSelf)
    {
    NGUITools.SetActive(dashButtons[0], false);
    NGUITools.SetActive(dashButtons[1], false);
    NGUITools.SetActive(dashButtons[2], false);
    gameManager.GetComponent<MenuButtonLock>().enabled = false;
    NGUITools.SetActive(dashLock, false);
    }
    }
}
