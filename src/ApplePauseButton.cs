using UnityEngine;

/// <summary>
/// In-level pause button on the object tagged "GameController". ApplePickup and AppleLife disable
/// it when the level ends, and then it no longer pauses. ResumeGameButton closes the menu again.
/// </summary>
public class ApplePauseButton : MonoBehaviour
{
	public GameObject pauseMenu;
	
	void OnClick()
	{
		if(enabled)
		{
			Time.timeScale = 0;
			NGUITools.SetActive(pauseMenu,true);
		}
	}
}
