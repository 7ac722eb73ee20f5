/*
 * On click, hides the how-to-dash button and plays a sound. It then fades the main camera to black
 * over 2 seconds and loads scene 13 for the object named FujiDashButton, or scene 14 otherwise.
 */
using UnityEngine;
using System.Collections;

public class LoadDashLevel1 : MonoBehaviour {
	public GameObject howToDashButton;
	public AudioClip woohoo;
	private Camera mainCam;
	
	void Awake ()
	{	
		mainCam = Camera.main;
	}
	void OnClick()
	{
		NGUITools.SetActive(howToDashButton,false);
		AudioSource.PlayClipAtPoint(woohoo,Camera.main.transform.position);
		StartCoroutine("LoadDash");
	}
	
	IEnumerator LoadDash()
	{
		// Sets the overlay clear first so the fade always starts from a transparent screen.
		mainCam.GetComponent<CameraFade>().SetScreenOverlayColor(new Color(0,0,0,0));
		mainCam.GetComponent<CameraFade>().StartFade(new Color(0,0,0,1),2f);
		yield return new WaitForSeconds(2f);
		if(this.gameObject.name == "FujiDashButton") Application.LoadLevel(13);
		else Application.LoadLevel(14);
	}
}
