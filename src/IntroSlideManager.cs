/*
 * Plays a timed intro of captioned slides and then loads scene 3. A touch or key press jumps to
 * scene 3 at any moment. Awake hides every slide and caption except caption 0. The Start coroutine
 * then shows the slides in the order 0, 4, 1, 2, 3, each with its own caption, and starts the
 * audio as the first fade-in begins. The waits add up to about 69 seconds before the music fades
 * and the scene changes.
 */
using UnityEngine;
using System.Collections;

public class IntroSlideManager : MonoBehaviour
{

	public GameObject[] slides;
	/// <summary>
	/// Indices 0 through 7 are used, so at least eight entries are needed.
	/// </summary>
	public GameObject[] label;
	public GameObject audioController;
	
	public void Awake () 
	{
		NGUITools.SetActive(slides[4],false);
		NGUITools.SetActive(slides[0],false);
		NGUITools.SetActive(slides[1],false);
		NGUITools.SetActive(slides[2],false);
		NGUITools.SetActive(slides[3],false);
		
		NGUITools.SetActive(label[1],false);
		NGUITools.SetActive(label[2],false);
		NGUITools.SetActive(label[3],false);
		NGUITools.SetActive(label[4],false);
		NGUITools.SetActive(label[5],false);
		NGUITools.SetActive(label[6],false);
		NGUITools.SetActive(label[7],false);
		NGUITools.SetActive(label[0],true);
	}
	
	// Use this for initialization
	public IEnumerator Start () 
	{
		// CameraFadeAdd creates the overlay that the later CameraFadeFrom and CameraFadeTo calls
		// animate, so it must run first.
		iTween.CameraFadeAdd();
		yield return new WaitForSeconds(5f);
		NGUITools.SetActive(label[0],false);
		
		iTween.CameraFadeFrom(1,3);
		
		audioController.GetComponent<AudioSource>().Play();
		NGUITools.SetActive(slides[0],true);
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(label[1],true);
		yield return new WaitForSeconds(6.0f);
		NGUITools.SetActive(label[1],false);
		NGUITools.SetActive(slides[0],false);
		
		yield return new WaitForSeconds(1f);
		NGUITools.SetActive(slides[4],true);
		NGUITools.SetActive(label[2],true);
		yield return new WaitForSeconds(8f);
		NGUITools.SetActive(label[2],false);
		// Fades to opaque over 2 seconds and waits 2 seconds. It then starts clearing while the
		// next slide replaces this one behind the overlay.
		iTween.CameraFadeTo(1,2);
		yield return new WaitForSeconds(2f);
		iTween.CameraFadeTo(0,2);
		NGUITools.SetActive(slides[4],false);
		
		NGUITools.SetActive(slides[1],true);
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(label[3],true);
		yield return new WaitForSeconds(7f);
		iTween.CameraFadeTo(1,2);
		NGUITools.SetActive(label[3],false);
		yield return new WaitForSeconds(1f);
		iTween.CameraFadeTo(0,2);
		NGUITools.SetActive(slides[1],false);
		
		NGUITools.SetActive(slides[2],true);
		yield return new WaitForSeconds(3f);
		NGUITools.SetActive(label[5],true);
		yield return new WaitForSeconds(10f);
		iTween.CameraFadeTo(1,2);
		NGUITools.SetActive(label[5],false);
		yield return new WaitForSeconds(2f);
		iTween.CameraFadeTo(0,2);
		NGUITools.SetActive(slides[2],false);
		
		NGUITools.SetActive(slides[3],true);
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(label[6],true);
		yield return new WaitForSeconds(6f);
		NGUITools.SetActive(label[6],false);
		NGUITools.SetActive(label[7],true);
		yield return new WaitForSeconds(8f);
		iTween.CameraFadeTo(1,4);
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(slides[3],false);
		NGUITools.SetActive(label[7],false);
		
		// Brings the volume to 0 over 2 seconds with pitch held at 1. The matching wait lets the
		// fade finish before the scene loads.
		iTween.AudioTo(audioController,0,1,2);
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(3);
	}

	/// <summary>
	/// A touch that begins this frame, or any key or mouse press, loads scene 3 at once. Loading
	/// the new scene ends the running coroutine.
	/// </summary>
	void Update()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				Application.LoadLevel(3);
			}
		}
		if(Input.anyKeyDown)
		{
			Application.LoadLevel(3);
		}
	}
}
