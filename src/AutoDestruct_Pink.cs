/*
 * Destroys itself lengthOfLife seconds after Awake and calls OnDeath on the Parent object's
 * PinkController if that object enters its trigger first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AutoDestruct_Pink : MonoBehaviour {
	public float lengthOfLife = 5;
	private GameObject apple;
	public PinkController pinkController;
	public virtual void Awake() {
		// The Parent-tagged object must be active at Awake, or FindWithTag returns null and
		// GetComponent throws.
		apple = GameObject.FindWithTag("Parent");
		pinkController = (PinkController)apple.GetComponent(typeof(PinkController));
		Destroy(gameObject, lengthOfLife);
	}
	public virtual void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Parent")) pinkController.OnDeath();
	}
	public virtual void Main() {
	}
}
