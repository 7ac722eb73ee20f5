/*
 * When the Parent-tagged player found at Start enters, starts its DashScore's CanAddSpecial
 * coroutine, spawns particles, optionally plays seedSound and deactivates the pickup.
 */
using UnityEngine;

public class SeedDash_Special : MonoBehaviour {
	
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
	
	public virtual void OnTriggerEnter ( Collider other  ) {
	
		if (other.gameObject == apple) {
			// The coroutine runs on the DashScore component, so it keeps going after this pickup
			// is deactivated below.
			dashScore.StartCoroutine("CanAddSpecial");
			Instantiate(seedParticle, this.gameObject.transform.position, seedParticle.transform.rotation);
			if (canPlaySound == true) {
				apple.GetComponent<AudioSource>().PlayOneShot(seedSound);
			}
			this.gameObject.SetActive(false);
		}
	}
}
