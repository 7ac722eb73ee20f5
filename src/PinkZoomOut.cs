/*
 * Raises the camera height offset to 8 while an object tagged Parent is inside this trigger, and
 * sets it back to 0 when it leaves.
 */
using UnityEngine;
using System;

[Serializable]
public class PinkZoomOut : MonoBehaviour
{
	

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Parent")
		{
			((CameraTargetAttributes)other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 8;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Parent")
		{
			((CameraTargetAttributes)other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 0;
		}
	}

	public virtual void Main()
	{
		
	}
}
