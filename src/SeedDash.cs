/*
 * When the Parent-tagged player cached at Start enters, calls CanAddSeed on its DashScore, spawns
 * particles, optionally plays seedSound through the player's AudioSource, then deactivates.
 */
using UnityEngine;

public class SeedDash : MonoBehaviour {
	
	public GameObject seedParticle;

	public AudioClip seedSound;
	
	public bool canPlaySound = true;
	
	private DashScore dashScore;
	
	private GameObject apple;
	
	private int loadedLevel;
	public virtual void Awake () {
	
	loadedLevel = Application.loadedLevel;
	}
    public virtual void Start () {
    
    apple = GameObject.FindWithTag("Parent");
    dashScore = (DashScore)apple.GetComponent(typeof(DashScore));
  }
	
	public virtual void OnTriggerEnter (Collider other ){
	
		if (other.gameObject == apple) {
			dashScore.CanAddSeed();
			Instantiate(seedParticle, this.transform.position, seedParticle.transform.rotation);
		if (canPlaySound == true) {
			apple.GetComponent<AudioSource>().PlayOneShot(seedSound);
		}
			// Deactivating the seed keeps it from being collected again.
			this.gameObject.SetActive(false);
		}
	}
}
