/*
 * Hit zone that lives for at most half a second. If the Parent object enters it, the zone calls
 * OnDeath on that object's RedController, plays a hit animation and sound while life remains, then
 * removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BombHit : MonoBehaviour {
	public AudioClip appleHit;
	public float jumpHeight = 20f;
	private GameObject redApple;
	private GameObject apple;
	public AppleLife appleLife;
	public RedController controller;
	public virtual void Awake() {
		Destroy(gameObject, 0.5f);
		redApple = GameObject.FindWithTag("Player");
		apple = GameObject.FindWithTag("Parent");
	}
	/// <summary>
	/// The components are read in Start, after Awake has cached the Parent object they are fetched
	/// from.
	/// </summary>
	public virtual void Start() {
		appleLife = (AppleLife)apple.GetComponent(typeof(AppleLife));
		controller = (RedController)apple.GetComponent(typeof(RedController));
	}
	/// <summary>
	/// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, so the 0.1 s wait
	/// below does not stall the physics step.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other) {
		if(other.gameObject == apple) {
			// Making the collider solid and ignoring collisions with the apple keeps the same
			// contact from firing again.
			GetComponent<Collider>().isTrigger = false;
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			controller.OnDeath();
			// currentLife is read after OnDeath has run, so the animation and sound play only if
			// life is still above zero after that call.
			if(appleLife.currentLife > 0) {
				redApple.GetComponent<Animation>().Play("AppleCollect");
				apple.GetComponent<AudioSource>().PlayOneShot(appleHit);
			}
			yield return new WaitForSeconds(0.1f);
			Destroy(gameObject);
		}
	}
	public virtual void Main() {
	}
}
