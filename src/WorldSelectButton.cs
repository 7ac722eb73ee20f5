/*
 * Opens a world from the menu: shows world, updates user status through MenuButtonLock, then hides
 * the background and world selection.
 */
using UnityEngine;

public class WorldSelectButton : MonoBehaviour {
	public GameObject worldSelect;
	public GameObject world;
	public GameObject mainMenuBackground;

	private GameObject gameController;
	private MenuButtonLock menuButtonLock;

	void Awake(){
		// Resolved once in Awake, so OnClick uses the cached MenuButtonLock.
		gameController = GameObject.FindWithTag("GameController");
		menuButtonLock = gameController.GetComponent<MenuButtonLock>();
	}
	void OnClick () {
		NGUITools.SetActive (world, true);
		menuButtonLock.UpdateUserStatus();
		NGUITools.SetActive (mainMenuBackground, false);
		NGUITools.SetActive (worldSelect, false);
	}
}
