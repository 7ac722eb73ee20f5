using UnityEngine;

public class ZoomOutTrigger_Yellow : MonoBehaviour
{
	//***This is for zooming out of an area***//
	//***Triggered by the YellowApple***//
	public Camera cam;
	private GameObject redapple;
	private GameObject yellowapple;
	private GameObject appleParent;
	public YellowCameraScrolling yellowCameraScrolling;
	private int loadedLevel;
	
	public virtual void Start ()
	{
		redapple = GameObject.FindWithTag("Player");
		yellowapple = GameObject.FindWithTag("Player2");
		appleParent = GameObject.FindWithTag("Parent");
		yellowCameraScrolling = (YellowCameraScrolling)cam.GetComponent(typeof(YellowCameraScrolling));  //***Trying no player findings but only the cam***//
		// Cached at start, so the level check in OnTriggerExit uses the level that was loaded when
		// this started.
		loadedLevel = Application.loadedLevel;
	}
		
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject == appleParent)
			yellowCameraScrolling.distance = 40;
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		// In levels 6 and 64 the exit distance depends on which apple is active; if both are
		// active, the yellow check runs last and 40 wins.
		if(other.gameObject == appleParent)
		if(loadedLevel == 6 || loadedLevel == 64)
		{	
			// If neither apple is active in those levels, the distance stays at 40.
			// The controller's Awake hid Player2 before Start, so it is found here, while active.
			yellowapple = GameObject.FindWithTag("Player2");
			if(redapple != null && redapple.activeSelf)
				yellowCameraScrolling.distance = 20;
			if(yellowapple != null && yellowapple.activeSelf)
				yellowCameraScrolling.distance = 40;
		}
		else
			yellowCameraScrolling.distance = 20;
	}
}
