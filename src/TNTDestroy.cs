/*
 * Blows up a TNT crate that enters this trigger: both objects are destroyed, the sound plays at
 * the camera and an explosion appears where this object stood.
 */
using System;
using UnityEngine;

[Serializable]
public class TNTDestroy : MonoBehaviour
{
	public Transform explosion;
	public AudioClip explodeSound;

	public virtual void OnTriggerEnter (Collider hit)
	{
		if (hit.gameObject.tag == "tntcrate"){
			Destroy (hit.gameObject);
			Destroy (gameObject);
			// PlayClipAtPoint uses its own temporary source, so the sound outlives this object.
			AudioSource.PlayClipAtPoint (explodeSound, Camera.main.transform.position);
			Instantiate (explosion, transform.position, Quaternion.identity);
		}
	}

public virtual void Main () {}
}
