/*
 * Removes the thorn 4 s after it appears. On its first contact with an object tagged Parent, it
 * hides its renderers, turns off collisions between layers 9 and 10 and plays the hit sound. It
 * then starts HitByProjectile on that object.
 */
using UnityEngine;

public class CactusThornHit : MonoBehaviour {
	public bool canHit = true;
	public AudioClip appleHit;
	public void Awake()
	{
		Destroy(gameObject, 4);
	}
	
	public void OnTriggerEnter(Collider other)
	{
		Component[] Shapes = GetComponentsInChildren(typeof(Renderer));
		
		if (gameObject != null)
		{
			if (other.tag == "Parent") {		
				if (canHit) {
					foreach (Renderer renderer in Shapes)
						renderer.enabled = false;
					canHit = false;
					Physics.IgnoreLayerCollision(9,10,true);
					other.GetComponent<AudioSource>().PlayOneShot(appleHit);
					other.GetComponent<AppleProjectile>().StartCoroutine("HitByProjectile");
				}
			}
		}
	}
}
