/*
 * Plays a one-off camera cutscene when an object tagged camoMissile hits this object: the view
 * switches to a second camera that glides between two points while platforms appear one at a time.
 * The main view then returns, and the platforms disappear again.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class TargetTriggerW5 : MonoBehaviour
{
	public Camera mainCamera;
	public Camera camera2;
	public Transform cameraStartPoint;
	public Transform cameraEndPoint;
	public GameObject[] platform;
	public void Start()
	{
		mainCamera.enabled = true;
		camera2.enabled = false;
		// Platforms start hidden. Null slots are skipped here but not later.
		foreach( GameObject obj in platform ) {
			if (obj != null)
				obj.SetActive(false);
		}
	}

	/// <summary>
	/// Because this handler returns IEnumerator, Unity runs it as a coroutine, so its waits pause
	/// only this sequence.
	/// </summary>
	public IEnumerator OnCollisionEnter( Collision collision )
	{
		Vector3 startPosition = cameraStartPoint.transform.position;
		Vector3 endPosition = cameraEndPoint.transform.position;
		
		if(collision.gameObject.tag == "camoMissile")
		{
			mainCamera.enabled = false;
			camera2.enabled = true;
			
			StartCoroutine(MoveCamera(camera2.transform, startPosition, endPosition, 4));
            // Indices 1 to 8 are used, so platform needs at least nine entries. Seven 0.3 s gaps
            // make the reveal take 2.1 s.
            for (int i = 1; i < 9; i++) {
                platform[i].SetActive(true);
                if (i < 8)
                    yield return new WaitForSeconds(0.3f);

            }
  
			yield return new WaitForSeconds(1.6f);
			mainCamera.enabled = true;               
			camera2.enabled = false;
			yield return new WaitForSeconds(5);
			
			camera2.transform.position = startPosition;
            for (int i = 1; i < 9; i++)
            {
                platform[i].SetActive(false);
                if (i < 8)
                    yield return new WaitForSeconds(0.5f);
            }
        }
	}
	
	public IEnumerator MoveCamera (Transform thisTransform, Vector3 startPosition, Vector3 endPosition,
	                               float time)
	{
		float i = 0;
		float rate = 1 / time;
		while ( i < 1 ) {
			// With time 4, rate is 0.25, so i reaches 1 after about four seconds. Vector3.Lerp
			// clamps any overshoot to endPosition.
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}
}
