/*
 * On click, sets timeScale back to 1 and hides the pause menu.
 */
using UnityEngine;

public class ResumeGameButton : MonoBehaviour
{
	public GameObject pauseMenu;
	
	void OnClick()
	{
		Time.timeScale = 1;
		NGUITools.SetActive(pauseMenu,false);
	}
}
