/*
 * Destroys itself lengthOfLife seconds after Awake and calls OnDeath on the Parent object's
 * PlatformerController if that object enters its trigger first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AutoDestruct_Platformer : MonoBehaviour {
	public float lengthOfLife = 5;
	private GameObject apple;
	public PlatformerController controller;
	public virtual void Awake() {
		// The Parent-tagged object must be active at Awake, or FindWithTag returns null and
		// GetComponent throws.
		apple = GameObject.FindWithTag("Parent");
		controller = (PlatformerController)apple.GetComponent(typeof(PlatformerController));
		Destroy(gameObject, lengthOfLife);
	}
	public virtual void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Parent")) controller.OnDeath();
	}
	public virtual void Main() {
	}
}
