using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class LavaBounceYellow : MonoBehaviour {

	public AudioClip appleScream; // the apples scream when they hit the floor
	public float jumpHeight = 20; // how high the apples will boost towards the sky when triggered
	
	/// <summary>
	/// Same as the red lava, but launches through PlatformerController, which must be on the
	/// collider.
	/// </summary>
	public virtual void OnTriggerEnter (Collider col ) {
		if(col.tag == "Parent") {
		AudioSource.PlayClipAtPoint(appleScream, Camera.main.transform.position + new Vector3(0, 0, 5) ); // play the apple scream
		((PlatformerController)col.GetComponent(typeof(PlatformerController))).SuperJump(jumpHeight); // call the super jump function with the jump height
		col.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver); // instakill the apples!
		}
	}
}
