/*
 * On collision, plays the explosion sound at the main camera, spawns the explosion prefab at the
 * present's position, then destroys the present.
 */
using UnityEngine;

[System.Serializable]
public class PresentBomb : MonoBehaviour {
	public Transform explosion;
	public AudioClip explodeSound;

	public void OnCollisionEnter(Collision collision){
		if(collision != null) {
						AudioSource.PlayClipAtPoint (explodeSound, Camera.main.transform.position);
						Instantiate (explosion, transform.position, explosion.transform.rotation);
						Destroy (gameObject);
		}
	}
}
