using UnityEngine;
using System.Collections;

[System.Serializable]
public class Platformer_WormDeathTrigger : MonoBehaviour {

	public float jumpHeight = 5.0f;
	public Transform wormStarParticles;

	public GameObject worm;
	private GameObject apple;

	public AudioClip wormHit;
	public AudioClip enemyPop;

	private PlatformerController controller;
	private WormPatrol wormPatrol;

	private Platformer_EnemyDestroyPlayer enemyDestroyPlayer;

	private bool dying;

	public void Start(){
		//Find apple. Find controller script
		apple = GameObject.FindWithTag("Parent");
		controller = (PlatformerController) apple.GetComponent(typeof(PlatformerController));
		// The worm is assigned in the inspector; Start fails if it is left empty.
		wormPatrol = (WormPatrol) worm.GetComponent(typeof(WormPatrol));
		enemyDestroyPlayer = (Platformer_EnemyDestroyPlayer) apple.GetComponent(typeof(Platformer_EnemyDestroyPlayer));
	}

	public IEnumerator OnTriggerEnter(Collider col) {
		//Check that player has hit enemy hitbox
		// dying keeps a re-entry during the wait below from running the death again.
		if(col.gameObject == apple && !dying){				
			dying = true;

			//Check the controller is active on the player
			if (controller != null) {
				//stop worm audio
				(worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
			
				//Spring up in the air
                apple.GetComponent<AudioSource>().PlayOneShot(wormHit);
				controller.SuperJump(jumpHeight);

			}

			//disable worm movement and enemyDestroyPlayer
			wormPatrol.enabled = false;
			worm.GetComponent<Animation>().Play("wormdie");
			// Stays off for the one-second death so the dying worm cannot hurt the player.
			enemyDestroyPlayer.enabled = false;

			yield return new WaitForSeconds(1);

            apple.GetComponent<AudioSource>().PlayOneShot(enemyPop);
			// Raised 2 units so the particles appear above the worm's origin.
			Instantiate(wormStarParticles, worm.transform.position + new Vector3 (0, 2, 0), wormStarParticles.transform.rotation);

			//enable enemyDestroyPlayer
			enemyDestroyPlayer.enabled = true;
			// Re-enabled before the worm is hidden, so the player is vulnerable again as soon as
			// the worm is gone.
			worm.SetActive(false);
		}
	}
}
