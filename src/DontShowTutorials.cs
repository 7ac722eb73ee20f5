/*
 * On click, hides the tutorial UI, sends CanDisplayTutorials to the object tagged Parent, and
 * restores normal time.
 */
using UnityEngine;

public class DontShowTutorials : MonoBehaviour
{
public GameObject tutorialUI;
private GameObject apple;
private GameObject redapple;

    // Use this for initialization
    void Start()
    {
        
            apple = GameObject.FindWithTag("Parent");
            redapple = GameObject.FindWithTag("Player");
    }

    void OnClick()
    {
        NGUITools.SetActive(tutorialUI, false);
        apple.SendMessage("CanDisplayTutorials");
        Time.timeScale = 1.0f;
        // Set back to 1 to match the restored time scale, undoing any paused-time speed-up.
        redapple.GetComponent<Animation>()["RedIdle"].speed = 1.0f;
    }
}
