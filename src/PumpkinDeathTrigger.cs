using UnityEngine;
using System.Collections;

[System.Serializable]
public class PumpkinDeathTrigger : MonoBehaviour {

	public float jumpHeight = 5.0f;
	/// <summary>
	/// This field is hidden by the local variable of the same name below.
	/// </summary>
	public object controller;
	public Transform pumpkinStarParticles;
	public GameObject pumpkin;
	public GameObject pumpkinParent;
	public AudioClip pumpkinPop;
	public AudioClip pumpkinExplode;
	private bool dying;

	

	public IEnumerator OnTriggerEnter(Collider col) {
		//Get the apple's controller script
		RedController controller = (RedController)col.GetComponent(typeof(RedController));
		//Check that player has hit enemy hitbox
		// dying keeps a re-entry during the wait below from running the death again.
		if(col.CompareTag("Parent") && !dying){				
			dying = true;

			//Check the controller is active on the player
			if (controller != null) {
			
				//Spring up in the air
						AudioSource.PlayClipAtPoint(pumpkinPop, Camera.main.transform.position + new Vector3(0, 0, 5));
				// Only the bounce needs the player's RedController; the pumpkin still dies without
				// it.
				controller.SuperJump(jumpHeight);
			}

			//disable pumpkin movement and enemyDestroyPlayer
			(pumpkinParent.GetComponent(typeof(PumpkinPatrol)) as PumpkinPatrol).speed = 0;
			(pumpkinParent.GetComponent(typeof(PumpkinPatrol)) as PumpkinPatrol).attackDistance = 0.01f;
			(col.GetComponent (typeof (EnemyDestroyPlayer)) as EnemyDestroyPlayer).enabled = false;
			// Speed 0 stops the chase, and 0.01 keeps Update out of the attack branch unless the
			// player is practically on the pumpkin's origin.
			pumpkin.GetComponent<Animation>().CrossFade("PumpkinJump");

			// The whole sequence uses the collider that entered, so it is re-enabled on that same
			// player.
			yield return new WaitForSeconds(2);
			AudioSource.PlayClipAtPoint(pumpkinExplode, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(pumpkinStarParticles, pumpkin.transform.position , pumpkinStarParticles.transform.rotation);
			// Destroyed outright, unlike the vampire variant which only deactivates it.
			Destroy(pumpkinParent);

			//enable enemyDestroyPlayer
			(col.GetComponent (typeof (EnemyDestroyPlayer)) as EnemyDestroyPlayer).enabled = true;
		}
	}

}
