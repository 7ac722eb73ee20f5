using UnityEngine;

public class ZoomIceTrigger2 : MonoBehaviour
{
	//***This is for the red dude***//
	//***It activates the platforms for ice pillars***//
	//***Sets the icepillar to inactive***//
	//***Resets the camera to default***//
	private GameObject apple;
	
	//***Set the ice pillar to inactive***//
	public GameObject icePillar;
	public Camera camera3;
	private Camera mainCamera;
	private YellowCameraScrolling scrolling;
	
	//***The platforms activated when the player hits the trigger***//
	public GameObject[] spinningIcePlatforms;
	
	/// <summary>
	/// Caches Camera.main at start; this has to be the camera carrying YellowCameraScrolling.
	/// </summary>
	public virtual void Start ()
	{
		mainCamera = Camera.main;
		scrolling = (YellowCameraScrolling)mainCamera.GetComponent(typeof(YellowCameraScrolling));
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject == apple)
		{
			foreach(var platform in spinningIcePlatforms)
				NGUITools.SetActive(platform, true);
			
			NGUITools.SetActive(icePillar, false);
			// camera3 is turned off and the main camera back on; distance 30 is set on the main
			// camera's scrolling.
			camera3.enabled = false;
			mainCamera.enabled = true;
			scrolling.distance = 30;
		}
	}
}
