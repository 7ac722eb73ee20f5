using UnityEngine;
using System.Collections;

public class RedWormDeathTrigger_Stone : MonoBehaviour {
	
	public float jumpHeight = 5;
	public object controller;
	
	public Transform wormStarParticles;
	
	public GameObject worm;
	
	public AudioClip wormHit;
	public AudioClip enemyPop;

	private bool dying;
	
		
	
	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the one-second wait lets the
	/// death animation play before the worm is removed.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider col ){
		var controller = col.GetComponent(typeof(StoneController));
		// Anything tagged Parent kills the worm, but only one carrying a StoneController gets the
		// hit sound and the bounce.
		// dying keeps a re-entry during the wait below from running the death again.
		if ( col.CompareTag("Parent") && !dying ) {
			dying = true;
			if ( controller != null ) {
				(worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				(controller as StoneController).SuperJump(jumpHeight);
			}
		(worm.GetComponent(typeof(RedWormPatrol)) as RedWormPatrol).enabled = false;
		(worm.GetComponent("Animation") as Animation).Play("wormdie");
			(col.GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = false;
			// The player's own EnemyDestroyPlayer_Stone stays off for this second, so the dying
			// worm cannot also kill the player.
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			// The worm is destroyed; dying keeps a second trigger entry during the wait from reaching
			// the destroyed object.
			Destroy(worm);
			(col.GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = true;
		}
	}
}
