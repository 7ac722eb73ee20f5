/*
 * When the Parent-tagged player found at Start enters, adds one to its SeedManager's seedCount,
 * calls SeedCount, spawns particles, plays seedSound through the player's AudioSource and
 * deactivates the seed.
 */
using UnityEngine;

public class SeedDestroy : MonoBehaviour {
	
	public GameObject seedParticle;
	public AudioClip seedSound;
	private GameObject apple;
	private SeedManager seedManager;
	
  public virtual void Start () {
  
  apple = GameObject.FindWithTag("Parent");
  seedManager = (SeedManager)apple.GetComponent(typeof(SeedManager));
  }
	
		public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject == apple) {
			seedManager.seedCount ++;
			seedManager.SeedCount();
			Instantiate(seedParticle, this.gameObject.transform.position, seedParticle.transform.rotation);
			other.GetComponent<AudioSource>().PlayOneShot(seedSound);
		this.gameObject.SetActive(false);
		}
	}
}
