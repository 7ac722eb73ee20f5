using UnityEngine;
using System.Collections;

[System.Serializable]
public class Platformer_SpiderDeathTrigger : MonoBehaviour {

	public float jumpHeight = 5.0f;
	public Transform spiderStarParticles;

	private GameObject spider;
	private GameObject spiderParent;
	private GameObject apple;

	public AudioClip wormHit;
	public AudioClip enemyPop;

	private PlatformerController controller;

	private Platformer_EnemyDestroyPlayer enemyDestroyPlayer;

	private bool dying;

	public void Start(){
		//Find apple
		apple = GameObject.FindWithTag("Parent");
		//Find parent spider, the one this trigger sits on
		spiderParent = transform.parent.gameObject;		
		//Find spider, its child tagged "spider"
		foreach (Transform child in spiderParent.transform)
			if (child.tag == "spider") spider = child.gameObject;
		//Find controller and enemyDestroyPlayer scripts
		controller = (PlatformerController) apple.GetComponent(typeof(PlatformerController));
		// Start assumes an object tagged "Parent" exists and that this trigger is a child of its
		// spider, next to the spider's model tagged "spider".
		enemyDestroyPlayer = (Platformer_EnemyDestroyPlayer) apple.GetComponent(typeof(Platformer_EnemyDestroyPlayer));
	}

	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the wait below delays only this
	/// death sequence.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider col) {
		//Check that player has hit enemy hitbox
		// dying keeps a re-entry during the wait below from running the death again.
		if(col.gameObject == apple && !dying){				
			dying = true;

			//Check the controller is active on the player
			if (controller != null) {
			
				//Spring up in the air
                apple.GetComponent<AudioSource>().PlayOneShot(wormHit);
				controller.SuperJump(jumpHeight);

			}

            //disable spider movement and enemyDestroyPlayer
            (spiderParent.GetComponent(typeof(turretIA)) as turretIA).enabled = false;
            spider.GetComponent<Animation>().Play("spiderDeath");
			// Kept off during the one-second death so touching the dying spider cannot also hurt
			// the player.
			enemyDestroyPlayer.enabled = false;

			yield return new WaitForSeconds(1);

            apple.GetComponent<AudioSource>().PlayOneShot(enemyPop);
			// Particles use the prefab's own rotation at the spider parent's position.
			Instantiate(spiderStarParticles, spiderParent.transform.position, spiderStarParticles.transform.rotation);

			//enable enemyDestroyPlayer
			enemyDestroyPlayer.enabled = true;
			// Deactivated rather than destroyed, so the spider objects stay in the scene.
			spiderParent.SetActive(false);
		}
	}
}
