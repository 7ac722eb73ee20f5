using UnityEngine;
using System.Collections;

/// <summary>
/// Ending screen that fades in, shows the caption for 15 seconds, then fades out the music and
/// reveals gameWonUI. A touch reveals gameWonUI early.
/// </summary>
public class SlideChange : MonoBehaviour {
	
	public GameObject gameWonUI;
	public GameObject menuMusic;
	public GameObject slide,label;
	
	void Awake()
	{
		NGUITools.SetActive(gameWonUI,false);
	}
	
	// Use this for initialization
	public IEnumerator Start ()
	{
		NGUITools.SetActive(label,false);
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(1,2);
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(label,true);
		yield return new WaitForSeconds(15f);
		iTween.CameraFadeTo(1,2);
		NGUITools.SetActive(label,false);
		yield return new WaitForSeconds(2f);
		
		// a little hack fix for SetActive(false)
		for(int i = 5; i >0; i--)
		{
			// The volume steps down through 0.25, 0.20, 0.15, 0.10 and 0.05, each held for 0.5
			// seconds, and reaches 0 at the end of the last pass. The five passes take 2.5 seconds.
			menuMusic.GetComponent<AudioSource>().volume = i * 0.05f;
			yield return new WaitForSeconds(0.5f);
			menuMusic.GetComponent<AudioSource>().volume = (i - 1) * 0.05f;
			// The fade back in and the UI swap run on every pass, and repeating them leaves the
			// same end state.
			iTween.CameraFadeTo(0,2);
			NGUITools.SetActive(gameWonUI,true);
			NGUITools.SetActive(slide,false);
		};
	}
	
	/// <summary>
	/// A touch only swaps the UI and does not stop Start, which keeps running its fades and music
	/// steps.
	/// </summary>
	void Update()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				NGUITools.SetActive(gameWonUI,true);
				NGUITools.SetActive(slide,false);
				NGUITools.SetActive(label,false);
			}
		}
	}
}
