/*
 * On click, sets unPause on the Boss1UI of the object tagged Parent, and its next Update restores
 * normal time.
 */
using UnityEngine;

public class ContinueEndButton : MonoBehaviour
{
    private GameObject apple;
    // Use this for initialization
    void Start()
    {
        apple = GameObject.FindWithTag("Parent");
    }

    void OnClick()
    {
        apple.GetComponent<Boss1UI>().unPause = true;
    }
}
