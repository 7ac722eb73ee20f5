/*
 * When the Parent-tagged apple enters its trigger, plays bounce through the apple's AudioSource,
 * calls SuperJump with jumpHeight on its CamoController and plays the MushroomBounce animation.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[System.Serializable]
public class BouncePad_Camo : MonoBehaviour {
	public float jumpHeight = 5f;
	public AudioClip bounce;
	public GameObject apple;
	private CamoController controller;
	public virtual void Start() {
		// Overwrites any apple set in the Inspector with the Parent-tagged object.
		apple = GameObject.FindWithTag("Parent");
		controller = (CamoController)apple.GetComponent(typeof(CamoController));
	}
	public virtual void OnTriggerEnter(Collider col) {
		// Only the apple bounces, and only when it has a CamoController.
		if(controller != null && col.gameObject == apple) {
			apple.GetComponent<AudioSource>().PlayOneShot(bounce);
			controller.SuperJump(jumpHeight);
			GetComponent<Animation>().Play("MushroomBounce");
		}
	}
	/// <summary>
	/// Editor reset: ensures a collider exists and makes it a trigger so OnTriggerEnter fires.
	/// </summary>
	public virtual void Reset() {
		if(GetComponent<Collider>() == null) gameObject.AddComponent(typeof(BoxCollider));
		GetComponent<Collider>().isTrigger = true;
	}
	public virtual void Main() {
	}
}
