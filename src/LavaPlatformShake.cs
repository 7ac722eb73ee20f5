using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class LavaPlatformShake : MonoBehaviour {
	
	/// <summary>
	/// Exactly seven entries are read below; a shorter array throws and more are ignored.
	/// </summary>
	public GameObject[] platform; // the 7 platforms in the lava room 
	public bool canMove; // platforms can shake
	public float weight = 1; // the platform shake force
	
	public virtual void OnControllerColliderHit (ControllerColliderHit hit ) {
		// Every hit frees all seven platforms to physics, not only the one touched.
		if(canMove == true) {
		platform[0].GetComponent<Rigidbody>().isKinematic = false; // all of the platforms' physics will be controlled by the rigidbody
		platform[1].GetComponent<Rigidbody>().isKinematic = false;
		platform[2].GetComponent<Rigidbody>().isKinematic = false;
		platform[3].GetComponent<Rigidbody>().isKinematic = false;
		platform[4].GetComponent<Rigidbody>().isKinematic = false;
		platform[5].GetComponent<Rigidbody>().isKinematic = false;
		platform[6].GetComponent<Rigidbody>().isKinematic = false;
				
		if (hit.rigidbody) { // if the apples are controlled by a rigidbody
			// Pushes the hit rigidbody against the contact normal, scaled by weight; the IceShake
			// component on it must exist or the cast call fails.
			hit.rigidbody.AddForce(-hit.normal * weight); // the platforms will get pushed away by the push force set by the weight variable
			// platforms are set on thier triggers-> IceShake
			((IceShake)hit.rigidbody.GetComponent(typeof(IceShake))).enabled = false; // probably don't need this
		}
	}
  }
}
