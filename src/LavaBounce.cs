using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class LavaBounce : MonoBehaviour {
	
	public AudioClip appleScream; // the apples scream when they hit the floor
	public float jumpHeight = 20; // how high the apples will boost towards the sky when triggered
	
	/// <summary>
	/// Plays the scream, launches the apple, and sends OnDeath; the RedController on the collider
	/// must exist or the cast call fails.
	/// </summary>
	public virtual void OnTriggerEnter (Collider col ) {
		if(col.tag == "Parent") {
		AudioSource.PlayClipAtPoint(appleScream, Camera.main.transform.position + new Vector3(0, 0, 5) ); // play the apple scream
		((RedController)col.GetComponent(typeof(RedController))).SuperJump(jumpHeight); // call the super jump function with the jump height
		col.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver); // instakill the apples!
		}
	}
}
