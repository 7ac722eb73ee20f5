/*
 * Runs a level intro. The Parent-tagged player is hidden and held nearly weightless while a second
 * camera glides between two points. The player then reappears and gets normal gravity, and after a
 * further pause control returns to the main camera with the tutorial shown. Awake hides both
 * tutorial panels before Start's coroutine runs, and Update keeps background music looping on this
 * object's AudioSource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Level1GameIntro : MonoBehaviour
{
	public Camera camera1;
	
	public Camera camera2;
	
	public Transform introCameraStartPoint;
	
	public Transform introCameraEndPoint;
	
	private GameObject apple;
	
	private GameObject redApple;
	
	public AudioClip mainAudio;
	
	public GameObject showTutorial;
	
	public GameObject howToPlayUI;
	
	
	public virtual void Awake()
	{
		apple = GameObject.FindWithTag("Parent");
		redApple = GameObject.FindWithTag("Player");
		NGUITools.SetActive(showTutorial, false);
		NGUITools.SetActive(howToPlayUI, false);
	}
	
	public virtual System.Collections.IEnumerator Start()
	{
		((RedController) apple.GetComponent(typeof(RedController))).canControl = false;
		((RedController) apple.GetComponent(typeof(RedController))).movement.gravity = 0.01f;
		var renderers = apple.GetComponentsInChildren(typeof(Renderer));
		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = false;
		}
		camera1.enabled = false;
		camera2.enabled = true;
		var startPosition = introCameraStartPoint.position;
		var endPosition = introCameraEndPoint.position;
		this.StartCoroutine(this.MoveCamera(camera2.transform, startPosition, endPosition, 10f));
		// The 8 s and 2 s waits add up to the 10 s glide, so the camera reaches the end point as
		// the views swap.
		yield return new WaitForSeconds(8f);
		foreach (Renderer renderer2 in renderers)
		{
			renderer2.enabled = true;
		}
		((RedController) apple.GetComponent(typeof(RedController))).movement.gravity = 60;
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(showTutorial, true);
		camera1.enabled = true;
		camera2.enabled = false;
		((RedController) apple.GetComponent(typeof(RedController))).canControl = true;
		// The near-zero time scale all but freezes play under the tutorial, so the idle clip's
		// speed is scaled by 1/0.0001 = 10000 to keep it animating at normal pace.
		Time.timeScale = 0.0001f;
		redApple.GetComponent<Animation>()["RedIdle"].speed = 1 / Time.timeScale;
	}
	
	public virtual void Update()
	{
		if (!this.GetComponent<AudioSource>().isPlaying)
		{
			this.GetComponent<AudioSource>().clip = mainAudio;
			this.GetComponent<AudioSource>().Play();
			this.GetComponent<AudioSource>().loop = true;
			this.GetComponent<AudioSource>().volume = 0.2f;
			this.GetComponent<AudioSource>().spatialBlend = 0f;
		}
	}
	
	public virtual System.Collections.IEnumerator MoveCamera( Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time )
	{
		// i advances by deltaTime/time each frame, e.g. a 10 s glide at 60 fps adds about 0.00167
		// per frame, and Lerp clamps the last overshoot past 1 to the end point.
		float i = 0;
		var rate = 1 / time;
		while (i < 1)
		{
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}
}
