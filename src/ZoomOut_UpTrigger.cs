/*
 * While a Parent-tagged object is inside the trigger, the main camera pulls back to distance 30
 * and lifts via heightOffset 8; on exit both are set to 15 and 2, not restored to earlier values.
 */
using UnityEngine;

public class ZoomOut_UpTrigger : MonoBehaviour {

	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Parent")
		{
		((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 30;
		((CameraTargetAttributes)other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 8;
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.tag == "Parent")
		{
		((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 15;	
		((CameraTargetAttributes)other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 2;
		}
	}
}
