/*
 * Projectile that removes itself ten seconds after waking, or on its first collision, where it
 * spawns forceBlast and plays an explosion clip.
 */
using UnityEngine;

[System.Serializable]
public class ForceBall : MonoBehaviour {

	public GameObject forceBlast;
	public AudioClip forceExplode;

	public virtual void Awake () {
		if (gameObject != null) Destroy(gameObject, 10);
	}
	
	public virtual void OnCollisionEnter (Collision collision) {
		if (collision != null) {
			// Destroy takes effect at the end of the frame, so transform.position below is still
			// valid.
			Destroy(gameObject);
			Instantiate(forceBlast, transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(forceExplode,Camera.main.transform.position+new Vector3(0,0,5));		
		}	
	}
}
