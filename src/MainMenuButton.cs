/*
 * Loads scene 2 after setting timeScale back to 1, because timeScale carries across scene loads.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {

	void OnClick ()
	{
		Time.timeScale = 1;
		Application.LoadLevel(2);
	}
}
