/*
 * When the Parent-tagged object enters this trigger, hides the pickup, activates the Player2
 * object and deactivates the Player object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BluePowerup : MonoBehaviour {
	private GameObject blue;
	private GameObject red;
	private GameObject powerup;
	private GameObject apple;
	public virtual void Awake() {
		// FindWithTag returns only active objects, so Player and Player2 must both be active at
		// Awake for the swap to have targets.
		apple = GameObject.FindWithTag("Parent");
		red = GameObject.FindWithTag("Player");
		blue = GameObject.FindWithTag("Player2");
		powerup = gameObject;
	}
	public virtual void OnTriggerEnter(Collider other) {
		if(other.gameObject == apple) {
			powerup.SetActive(false);
			blue.SetActive(true);
			red.SetActive(false);
		}
	}
	public virtual void Main() {
	}
}
