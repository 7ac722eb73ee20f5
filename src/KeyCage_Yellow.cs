using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

/// <summary>
/// Handles key pickup and cage opening for whichever apple the red or yellow flag selects; both
/// flags can be set at once, in which case both blocks run on the same hit.
/// </summary>
[System.Serializable]
public class KeyCage_Yellow : MonoBehaviour {
	private GameObject cage; // the cage
	private bool keyCollected; // control variable
	private CharacterController controller; // character controller
	private GameObject redapple; // red apple
	private GameObject yellowapple; // yellow apple
	public Transform cam; // find camera
	public GameObject animatedKey; // the key animation
	private GameObject appleParent; // the parent of the childed apples
	public bool red = true; // the apple is red
	public bool yellow; // the apple is yellow
	public AudioClip keySound; // the sound when the key pops out -> begins particle effect
	public AudioClip bashka; // the sound when the character bashis the key // destroy the key
	public AudioClip cageOpen; // opens the cage
	public AudioClip hoorah; // yay!
	private GameObject keyRing;
	
	/// <summary>
	/// Every lookup here is by tag, so each tagged object must exist when the scene loads or the
	/// later dereferences throw.
	/// </summary>
	public virtual void Awake () {
		appleParent = GameObject.FindWithTag("Parent"); // locate the parent apple
		animatedKey.GetComponent<Animation>().Play("KeySpin"); // plays the key's animation
		controller = (CharacterController)GetComponent(typeof(CharacterController)); // locate the player's character controller
		cage = GameObject.FindWithTag("Cage"); // locate the cage gameobject
		redapple = GameObject.FindWithTag("Player"); // locate the red apple
		redapple.GetComponent<Animation>()["KeyCollect"].wrapMode = WrapMode.Once; // set the wrap mode of the red apple's key collect animation
		keyRing = GameObject.FindWithTag("keyRing"); // locate the key ring UI element
	}
	
	// starts the event sequence
	public virtual IEnumerator OnControllerColliderHit (ControllerColliderHit hit ) { // the character controller on the red apple
		if(red) { // this probably doesn't need to be here, but it's a safeguard for now
		if(hit.gameObject.tag == "Key") { // if the world colliders for the red apple collide with the key
			if(keyRing != null)
				keyRing.SetActive(false); // turn off the UI element
			// The cage branch only opens while this flag is set; it is cleared again once the cage
			// opens, so each key opens one cage.
			keyCollected = true; // set control variable
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10) ); // plays the key pops out sound
			GetComponent<AudioSource>().PlayOneShot(bashka); // plays the character bashing the key sound
			// Input and the animation controller are turned off before the KeyCollect clip plays,
			// so nothing overrides it during the two second pause.
			transform.LookAt(cam); // turns the apples towards the camera
			((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = false; // turns off the control scheme while collecting keys
			((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = false; // turns of the apples' animation controller while collecting keys (otherwise the yellow apple will play the red apple's animations)
			redapple.GetComponent<Animation>().Play("KeyCollect");	// plays the red apple's special KeyCollect animation
			// Parenting the key to the apples' parent makes it follow the apples while the collect
			// animation plays.
			hit.gameObject.transform.parent = appleParent.transform; // sets the parent object of the key as the apples' parent
			hit.gameObject.transform.position = redapple.transform.position + new Vector3(0, 3, 0); // match's the key's position with the red apple's so it can line it's end up with the apples' position'
			animatedKey.GetComponent<Animation>().Rewind("KeySpin"); // reset's the key animation from the beginning
			// One short frame between Rewind and Stop lets the rewound pose apply, so the key
			// stays still at its first frame.
			yield return new WaitForSeconds(.01f);
			animatedKey.GetComponent<Animation>().Stop("KeySpin"); // stops the animation at the very beginning
			// Control stays off for these two seconds; the key is hidden only after control
			// returns.
			yield return new WaitForSeconds(2);
			((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = true; // turn back on the control scheme
			((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = true; // turn back on the animation controller
			hit.gameObject.SetActive(false); // destroy the key (didn't destroy it because the key has a child object -> particle system)
		}
		if(hit.gameObject.tag == "cageCollider" && keyCollected == true) {
			// Collisions with this cage collider are ignored for a quarter second and then
			// restored; the cage object is hidden meanwhile.
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>()); // makes sure that the key cage collider doesn't get hit by the character controller. and opens the cage
			appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen); // plays the cage opening sound
			cage.SetActive(false);	// deactives the cage gameobject (destroyed but sometimes kept getting hit)
			yield return new WaitForSeconds(.25f);
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false); // turns collisions with the key cage collider back on
			keyCollected = false;
			appleParent.GetComponent<AudioSource>().PlayOneShot(hoorah); // plays an excellent horay
		}
		if (hit.gameObject.tag == "Finish") // if the finish is hit
			((Platformer_EnemyDestroyPlayer)GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false; // turn off the enemy destroy player script for the red apple
		}
		
		// the exact same as the red apple's version, but on the yellow player instead
		if(yellow) {
			// Looked up on each hit rather than in Awake, so the yellow apple only has to exist
			// when it touches something.
			yellowapple = GameObject.FindWithTag("Player2");
		if(hit.gameObject.tag == "Key") {
			if(keyRing != null)
				keyRing.SetActive(false);
			keyCollected = true;
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10) );
			GetComponent<AudioSource>().PlayOneShot(bashka);
			transform.LookAt(cam);
			((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = false;
			((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = false;
			yellowapple.GetComponent<Animation>().Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			hit.gameObject.transform.position = yellowapple.transform.position + new Vector3(0, 3, 0);
			animatedKey.GetComponent<Animation>().Rewind("KeySpin");
			yield return new WaitForSeconds(.01f);
			animatedKey.GetComponent<Animation>().Stop("KeySpin");
			yield return new WaitForSeconds(2);
			((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = true;
			((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = true;
			hit.gameObject.SetActive(false);
		}
		if(hit.gameObject.tag == "cageCollider" && keyCollected == true) {
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
			appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
				cage.SetActive(false);			
			yield return new WaitForSeconds(.25f);
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);
			keyCollected = false;
			appleParent.GetComponent<AudioSource>().PlayOneShot(hoorah);
					}
		if (hit.gameObject.tag == "Finish")
			((Platformer_EnemyDestroyPlayer)GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
		}
	}
}
