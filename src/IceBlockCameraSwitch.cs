/*
 * When the object tagged "Parent" enters this trigger, the main camera's YellowCameraScrolling
 * distance is set to 30, and when it leaves, the distance goes back to 15.
 */
using System;
using UnityEngine;

[Serializable]
public class IceBlockCameraSwitch : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Parent")
		{
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 30f;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.tag == "Parent")
		{
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 15f;
		}
	}

	public void Main()
	{
	}
}
