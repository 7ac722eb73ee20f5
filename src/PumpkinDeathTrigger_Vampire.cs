using UnityEngine;
using System.Collections;

[System.Serializable]
public class PumpkinDeathTrigger_Vampire : MonoBehaviour {

	public float jumpHeight = 5.0f;
	private VampireController controller;
	public Transform pumpkinStarParticles;
	public GameObject pumpkin;
	public GameObject pumpkinParent;
	public AudioClip pumpkinPop;
	public AudioClip pumpkinExplode;

	private GameObject apple;
	private PumpkinPatrol pumpkinPatrol;

	private EnemyDestroyPlayer_Vampire enemyDestroyPlayer;

	private bool dying;

	public void Start(){
		//Find apple. Find controller script
		apple = GameObject.FindWithTag("Parent");
		// Stays null if the player has no VampireController, and then the bounce is skipped.
		controller = (VampireController) apple.GetComponent(typeof(VampireController));
		pumpkinPatrol = (PumpkinPatrol) pumpkinParent.GetComponent(typeof(PumpkinPatrol));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire) apple.GetComponent(typeof(EnemyDestroyPlayer_Vampire));
	}

	public IEnumerator OnTriggerEnter(Collider col) {
		//Check that player has hit enemy hitbox
		// dying keeps a re-entry during the wait below from running the death again.
		if(col.gameObject == apple && !dying){				
			dying = true;
			

			//Check the controller is active on the player
			if (controller != null) {
					
				//Spring up in the air
						AudioSource.PlayClipAtPoint(pumpkinPop, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}

			//disable pumpkin movement and enemyDestroyPlayer
			pumpkinPatrol.speed = 0;
			// 0.01 effectively keeps PumpkinPatrol.Update from starting a new Attack during the
			// two-second wait.
			pumpkinPatrol.attackDistance = 0.01f;
			
			// Off until the explosion so the frozen pumpkin cannot hurt the player.
			enemyDestroyPlayer.enabled = false;
			pumpkin.GetComponent<Animation>().CrossFade("PumpkinJump");

			yield return new WaitForSeconds(2);
			AudioSource.PlayClipAtPoint(pumpkinExplode, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(pumpkinStarParticles, pumpkin.transform.position , pumpkinStarParticles.transform.rotation);

			//enable enemyDestroyPlayer
			enemyDestroyPlayer.enabled = true;
			// Deactivating the parent also stops coroutines running on it, including Attack.
			pumpkinParent.SetActive(false);
		}
	}

}
