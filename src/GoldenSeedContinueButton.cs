/*
 * On click, closes the golden seed menu, restores normal time and sets the Player's RedIdle speed
 * back to 1.
 */
using UnityEngine;

public class GoldenSeedContinueButton : MonoBehaviour
{
	public GameObject goldenSeedMenu;
private GameObject apple;

	 void Start()
        {
            apple = GameObject.FindWithTag("Player");
        }

        void OnClick()
        {
            Time.timeScale = 1f;
            NGUITools.SetActive(goldenSeedMenu, false);
            apple.GetComponent<Animation>()["RedIdle"].speed = 1f;
	}
}
