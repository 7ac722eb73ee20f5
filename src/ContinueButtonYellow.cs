/*
 * On click, raises erasePopup on the UI_Yellow component of the object tagged Parent, which is
 * looked up once in Start.
 */
using UnityEngine;

public class ContinueButtonYellow : MonoBehaviour
{
    private GameObject apple;
    // Use this for initialization
    void Start()
    {
        apple = GameObject.FindWithTag("Parent");
    }

    void OnClick()
    {
        apple.GetComponent<UI_Yellow>().erasePopup = true;
    }
}
