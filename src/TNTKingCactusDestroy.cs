/*
 * Removes itself after 10 seconds, or when it hits a Danger object it replaces itself with an
 * explosion 4 units above that object.
 */
using System;
using UnityEngine;

[Serializable]
public class TNTKingCactusDestroy : MonoBehaviour
{
	public Transform explosion;

	public virtual void Awake ()
	{
		Destroy (gameObject, 10);
	}

	public virtual void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Danger") {
			Destroy (gameObject);
			Instantiate (explosion, collision.gameObject.transform.position + new Vector3 (0, 4, 0), explosion.transform.rotation);
		}
	}

	public virtual void Main () {}
}
