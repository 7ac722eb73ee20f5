/*
 * Kills the pirate worm once when a collider tagged Parent enters this trigger. A collider that
 * also carries a StoneController silences the worm's AudioSource, hears the hit clip and is
 * launched with SuperJump(jumpHeight). The patrol is then stopped, the death animation plays and
 * the collider's EnemyDestroyPlayer_Stone is switched off. After a full second the pop clip and
 * star particles appear, pirateParent is destroyed and that component is switched back on.
 */
using UnityEngine;
using System.Collections;

public class PirateWormDeathTrigger_Stone : MonoBehaviour {
	
	public float jumpHeight = 5f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public GameObject pirateParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;
	
	/// <summary>
	/// Returning IEnumerator makes Unity run this handler as a coroutine, so the wait below pauses
	/// only this death sequence.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider col) {
		
		StoneController controller = col.GetComponent( typeof(StoneController) ) as StoneController;
		
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag ("Parent") && !dying){
			dying = true;
			
			if (controller != null) {
				
				(pirateParent.GetComponent( typeof(AudioSource) ) as AudioSource).enabled = false;
				// The clip plays 5 units along world z from the camera, so a camera at (0,1,-10)
				// plays it at (0,1,-5).
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
				
			}
			
			(pirateParent.GetComponent( typeof(PirateWormPatrol) ) as PirateWormPatrol).enabled = false;
			
			worm.GetComponent<Animation>().Play("PirateDeath");
			
			(col.GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = false;
			
			yield return new WaitForSeconds (1f);
			
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			
			// The stars spawn 2 units above the worm and use the prefab's own rotation.
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			
			Destroy(pirateParent);
			
			(col.GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = true;
			

		}
	}
}
