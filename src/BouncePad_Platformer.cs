/*
 * Bounces any entering collider whose object has a PlatformerController: it plays this pad's
 * AudioSource if one exists, then calls SuperJump with jumpHeight.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[System.Serializable]
public class BouncePad_Platformer : MonoBehaviour {
	public float jumpHeight = 5f;
	public virtual void OnTriggerEnter(Collider col) {
		// Looked up on the entering collider itself, so any object carrying a PlatformerController
		// bounces; others are ignored.
		PlatformerController platformerController = (PlatformerController)col.GetComponent(typeof(PlatformerController));
		if(platformerController != null) {
			if(GetComponent<AudioSource>()) GetComponent<AudioSource>().Play();
			platformerController.SuperJump(jumpHeight);
		}
	}
	public virtual void Reset() {
		if(GetComponent<Collider>() == null) gameObject.AddComponent(typeof(BoxCollider));
		GetComponent<Collider>().isTrigger = true;
	}
	public virtual void Main() {
	}
}
