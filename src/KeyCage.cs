/*
 * Handles the key and cage for this controller object. Hitting the Key hides the key ring, plays
 * sounds and turns the player to face cam. It then pauses RedController and RedAnimation for about
 * two seconds while "KeyCollect" plays with the key held 3 units above the player, and after that
 * hides the key. Hitting a "cageCollider" while holding the key opens the cage, and hitting
 * "Finish" turns off EnemyDestroyPlayer.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyCage : MonoBehaviour
{
	private GameObject cage;

	private bool keyCollected;

	private CharacterController controller;

	private GameObject redapple;

	public Transform cam;

	public GameObject animatedKey;

	private GameObject appleParent;

	public AudioClip keySound;

	public AudioClip bashka;

	public AudioClip cageOpen;

	public AudioClip hoorah;

	private GameObject keyRing;

	private GameObject key;

	public void Awake()
	{
		appleParent = GameObject.FindWithTag("Parent");
		animatedKey.GetComponent<Animation>().Play("KeySpin");
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		cage = GameObject.FindWithTag("Cage");
		redapple = GameObject.FindWithTag("Player");
		redapple.GetComponent<Animation>()["KeyCollect"].wrapMode = WrapMode.Once;
		keyRing = GameObject.FindWithTag("keyRing");
		key = GameObject.FindWithTag("Key");
	}

	public System.Collections.IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject == key)
		{
			if (keyRing != null)
			{
				keyRing.SetActive(false);
			}
			keyCollected = true;
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0f, 0f, 10f));
			GetComponent<AudioSource>().PlayOneShot(bashka);
			transform.LookAt(cam);
			((RedController)GetComponent(typeof(RedController))).enabled = false;
			((RedAnimation)GetComponent(typeof(RedAnimation))).enabled = false;
			redapple.GetComponent<Animation>().Play("KeyCollect");
			// The key is parented to the player object, so it moves with it until it is hidden.
			key.transform.parent = appleParent.transform;
			key.transform.position = redapple.transform.position + new Vector3(0f, 3f, 0f);
			animatedKey.GetComponent<Animation>().Rewind("KeySpin");
			// Rewinding and then stopping after a short wait leaves the key at the first pose of
			// its spin.
			yield return new WaitForSeconds(0.01f);
			animatedKey.GetComponent<Animation>().Stop("KeySpin");
			yield return new WaitForSeconds(2f);
			((RedController)GetComponent(typeof(RedController))).enabled = true;
			((RedAnimation)GetComponent(typeof(RedAnimation))).enabled = true;
			key.SetActive(false);
		}
		if (hit.gameObject.tag == "cageCollider" && keyCollected)
		{
			// For 0.25 seconds the player ignores the collider it hit, then collisions resume;
			// keyCollected is cleared afterwards, so each cage needs another key.
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
			appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
			cage.SetActive(false);
			yield return new WaitForSeconds(0.25f);
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);
			keyCollected = false;
			appleParent.GetComponent<AudioSource>().PlayOneShot(hoorah);
		}
		if (hit.gameObject.tag == "Finish")
		{
			((EnemyDestroyPlayer)GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
		}
	}

	public void Main()
	{
	}
}
