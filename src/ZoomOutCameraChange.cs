using UnityEngine;
using System.Collections;

public class ZoomOutCameraChange : MonoBehaviour 
{
	//***This script is for zooming out***//
	//***Setting the camera as a child once it passes the point of no return***//
	public Camera cam;
	private GameObject apple;
	private YellowCameraScrolling scrolling;
	private YellowCameraFocus focus;
	public Transform rearCameraPosition;
	private bool canChangePosition;
	
	public GameObject[] spinningIcePlatforms;
	public GameObject particleFX;
	
	public virtual void Awake ()
	{
		// The particle effect is turned off only at these three exact screen widths.
		if(Screen.width == 480 || Screen.width == 960 || Screen.width == 1024)
			NGUITools.SetActive(particleFX, false);
	}
	
	public virtual void Start ()
	{
		apple = GameObject.FindWithTag("Parent");
		scrolling = (YellowCameraScrolling)cam.GetComponent(typeof(YellowCameraScrolling));
		focus = (YellowCameraFocus)cam.GetComponent(typeof(YellowCameraFocus));
		
		//***Deactivate the platforms***//
		foreach(var platform in spinningIcePlatforms)
			NGUITools.SetActive(platform, false);
		
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject == apple)
		{
			//***A velocity instance is in the YellowCameraFocus and that might interfere with anything nice***//
			//***It always thinks the player was moving to the right and messed up all my transitions***//
			canChangePosition = true;
			// Both follow scripts are turned off before the camera is reparented, or they would
			// keep moving it.
			focus.enabled = false;
			scrolling.enabled = false;
			
			// The camera's position in the apple's space, the space MoveCamera lerps it in once it
			// is the apple's child.
			Vector3 startPosition = apple.transform.InverseTransformPoint(cam.transform.position);
			cam.transform.parent = apple.transform;  //***Set him now since scripts are disables***//
			//***We don't need to wait for the FollowY in this script***//
			//***Since they will already be disable***//
			StartCoroutine(MoveCamera(cam.transform, startPosition, rearCameraPosition.localPosition, 4));
		}
	}

	/// <summary>
	/// Once the trigger has fired, the camera is aimed at the player every frame after movement.
	/// </summary>
	public virtual void LateUpdate ()
	{	
		//***Since his follow Scripts are disabled, we will use a look at***//
		if(canChangePosition)
		cam.transform.LookAt(apple.transform);
		}
	
	
	/// <summary>
	/// Lerps over about time seconds; e.g. time 4 gives a rate of 0.25 per second. i can pass 1 on
	/// the last step, and Lerp clamps it.
	/// </summary>
	public virtual IEnumerator  MoveCamera ( Transform thisTransform ,  Vector3 startPosition ,  Vector3 endPosition ,  float time  )
	{
		float i = 0;
		float rate = 1/time;
		while (i < 1){
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}	
}
