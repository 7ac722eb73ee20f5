/*
 * Shows yellowUI and nearly freezes game time when the character controller hits an object tagged
 * Powerup, via the yellow flag read in Update. Setting erasePopup hides the popup and restores
 * normal time.
 */
using UnityEngine;

public class UI_Yellow : MonoBehaviour {

	public bool yellow = false; 
	public bool erasePopup = false; 
	public GameObject yellowUI;
	/// <summary>
	/// On level 65 this is false once the NoShowDrappela key exists, so hits there stop raising the
	/// popup.
	/// </summary>
	bool canShowDrappela = true;
	// Use this for initialization
	void Start () 
	{
		NGUITools.SetActive (yellowUI, false);

		if (Application.loadedLevel == 65) {
			if(PlayerPrefs.HasKey("NoShowDrappela"))
			{
				canShowDrappela = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (yellow) 
		{
			// Near zero rather than zero; the flag is cleared so this runs once per request.
			Time.timeScale = 0.0001f;
			NGUITools.SetActive (yellowUI, true);
			yellow = false;
		}

		if (erasePopup) 
		{
			if(Application.loadedLevel == 65)
			{
				// Saving the key makes Start block the popup on later loads of level 65 too.
				PlayerPrefs.SetInt("NoShowDrappela", 1);
				Time.timeScale = 1;
				NGUITools.SetActive (yellowUI, false);
				erasePopup = false;
				canShowDrappela = false;
			}
			else
			{
				Time.timeScale = 1;
				NGUITools.SetActive (yellowUI, false);
				erasePopup = false;
			}
		}
		
	}

	void OnControllerColliderHit(ControllerColliderHit hit) {
		if (Application.loadedLevel == 65) 
		{
			if (canShowDrappela) 
			{
				if (hit.gameObject.tag == "Powerup") {
					yellow = true;
				}
			}
			else if(!canShowDrappela)
			{
				return;
			}
		}
		else
		{
			if (hit.gameObject.tag == "Powerup") {
				yellow = true;
			}
		}


		
	}
}
