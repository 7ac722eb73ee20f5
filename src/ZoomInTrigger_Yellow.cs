/*
 * Zooms the main camera in while a Parent-tagged object is inside the trigger; Awake overwrites
 * cam with Camera.main. YellowCameraScrolling.distance becomes 10 on entry and 25 on exit.
 */
using UnityEngine;

public class ZoomInTrigger_Yellow : MonoBehaviour 
{
	public Camera cam;
	
	public virtual void Awake ()
	{
		cam = Camera.main;
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Parent")
		{
			print("EnteredTheTrigger");
		//*Change to 10 for right top cave***//
		((YellowCameraScrolling) cam.GetComponent(typeof(YellowCameraScrolling))).distance = 10;
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.CompareTag("Parent"))
		((YellowCameraScrolling) cam.GetComponent(typeof(YellowCameraScrolling))).distance = 25;
	}
}
