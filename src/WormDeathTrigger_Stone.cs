using UnityEngine;
using System.Collections;

public class WormDeathTrigger_Stone : MonoBehaviour 
{
	//***Damage the King Slime***//
	//***When the player collides with the slime***//
	//***He gets damaged and is destroyed***//
	
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;   //or star explode particle
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;

	/// <summary>
	/// Unity runs this as a coroutine, so the worm's death plays out over one second without
	/// blocking the frame.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{
		// Looked up before the tag check, so this is null for anything without a StoneController;
		// the sound and super jump then stay off.
		StoneController controller = (StoneController) col.GetComponent(typeof(StoneController));
		// dying keeps a re-entry during the wait below from running the death again.
		if(col.CompareTag("Parent") && !dying)
		{
			dying = true;
			if(controller != null){
			((AudioSource)worm.GetComponent(typeof(AudioSource))).enabled = false;
			AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
			
			controller.SuperJump(jumpHeight);
			}
			
			((WormPatrol)worm.GetComponent(typeof(WormPatrol))).enabled = false;
			// The patrol is switched off first so it stops driving the worm's velocity while the
			// die animation plays.
			worm.GetComponent<Animation>().Play("wormdie");
			//***While the worm dies, it can't destroy the player***//
			((EnemyDestroyPlayer_Stone)col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = false;
			// Wait gives the die animation one second before the pop, particles and removal.
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			Object.Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            // The player's EnemyDestroyPlayer_Stone is turned back on only after the worm is gone.
            Destroy(worm);
			((EnemyDestroyPlayer_Stone)col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = true;
		}
		yield break;
	}
}
