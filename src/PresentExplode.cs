/*
 * Plays a falling sound on start and, on collision, an explosion sound, both placed 50 units along
 * negative z from the object tagged kingWorm, then spawns an explosion and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class PresentExplode : MonoBehaviour {

	public Transform explosion;
	public AudioClip explodeSound;
	private GameObject worm;
	public AudioClip falling;


	public void Start () {
		//Find king worm
		
		worm = GameObject.FindWithTag("kingWorm");	

		
		//Play falling sound
				AudioSource.PlayClipAtPoint (falling, worm.transform.position + new Vector3 (0, 0, -50));
	}

	public void OnCollisionEnter(Collision collision){
		if(collision != null) {
						AudioSource.PlayClipAtPoint (explodeSound, worm.transform.position + new Vector3 (0, 0, -50));
			Instantiate (explosion, transform.position, explosion.transform.rotation);
						Destroy (gameObject);
				}		
	}
}
