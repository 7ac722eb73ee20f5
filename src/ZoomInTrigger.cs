/*
 * Sets a Parent-tagged object's camera heightOffset to 8 on entering the trigger and to 2 on
 * leaving, whatever it was before.
 */
using UnityEngine;

public class ZoomInTrigger : MonoBehaviour {

	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Parent")
		{
		((CameraTargetAttributes)other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 8;
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.tag == "Parent")
		((CameraTargetAttributes)other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 2;
	}
}
