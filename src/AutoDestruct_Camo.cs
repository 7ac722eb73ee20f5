/*
 * Destroys itself lengthOfLife seconds after Awake and calls OnDeath on the Parent object's
 * CamoController if that object enters its trigger first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AutoDestruct_Camo : MonoBehaviour {
	public float lengthOfLife = 5;
	private GameObject apple;
	public CamoController camoController;
	public virtual void Awake() {
		// The Parent-tagged object must be active at Awake, or FindWithTag returns null and
		// GetComponent throws.
		apple = GameObject.FindWithTag("Parent");
		camoController = (CamoController)apple.GetComponent(typeof(CamoController));
		Destroy(gameObject, lengthOfLife);
	}
	public virtual void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Parent")) camoController.OnDeath();
	}
	public virtual void Main() {
	}
}
