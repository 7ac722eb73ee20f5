/*
 * Raycasts from loadCam on each left click. When the hit object's ButtonID has who equal to
 * "levels", it shows the loading screen, plays a sound and loads the scene numbered by idLevel.
 */
using UnityEngine;
using System.Collections;

public class MenuButtonLoadLevel : MonoBehaviour {
	public int level;
	public GameObject loadingScreen;
	public AudioClip woohoo;
	public Camera loadCam;
	public float waitTime = 2;
	// Update is called once per frame
	void Update () 
	{
        if(Input.GetMouseButtonDown(0))
        {
        	Ray ray = loadCam.ScreenPointToRay(Input.mousePosition);
        	RaycastHit hit;
        	if(Physics.Raycast(ray,out hit))
        	{
        		// Every collider the ray can hit needs a ButtonID component for this lookup.
        		if(hit.collider.gameObject.GetComponent<ButtonID>().who == "levels")
            	{
            		level = hit.collider.gameObject.GetComponent<ButtonID>().idLevel;
            		StartCoroutine(LoadLevel(2));
            	}
            }
        }
	}
	
	/// <summary>
	/// The parameter hides the waitTime field, so the delay is the 2 seconds passed from Update.
	/// </summary>
	IEnumerator LoadLevel(float waitTime)
	{
		NGUITools.SetActive(loadingScreen,true);
		AudioSource.PlayClipAtPoint(woohoo,Camera.main.transform.position);
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(level);
	}
}
