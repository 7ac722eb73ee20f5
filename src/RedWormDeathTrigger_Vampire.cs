using UnityEngine;
using System.Collections;

public class RedWormDeathTrigger_Vampire : MonoBehaviour {
	
	public float jumpHeight = 5;
	
	public Transform wormStarParticles;
	
	public GameObject worm;
	
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	private GameObject apple;
	private VampireController controller;
	private RedWormPatrol redWormPatrol;
	private EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
	private bool dying;
	
	/// <summary>
	/// Lookups are cached once; a missing Parent-tagged object makes the next line throw at Start.
	/// </summary>
	public virtual void  Start (){
		apple = GameObject.FindWithTag("Parent");
		controller = (VampireController)apple.GetComponent(typeof(VampireController));
		redWormPatrol = (RedWormPatrol)worm.GetComponent(typeof(RedWormPatrol));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire)apple.GetComponent(typeof(EnemyDestroyPlayer_Vampire));
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider col ){
		// Only the exact object found at Start counts, so a respawned or replaced player is
		// ignored.
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.gameObject == apple && !dying) {
			dying = true;
			if ( controller != null ) {
				(worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
		redWormPatrol.enabled = false;
		(worm.GetComponent("Animation") as Animation).Play("wormdie");
		// The player's EnemyDestroyPlayer_Vampire stays off for this second, so the dying worm
		// cannot kill the player.
		enemyDestroyPlayer.enabled = false;
		yield return new WaitForSeconds(1);
		AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
		Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
		// It is turned back on before the worm is hidden; if done later, the coroutine could stop
		// when this object goes inactive.
		enemyDestroyPlayer.enabled = true;
		// instead of destroying the worm, let's just disable it
		worm.SetActive(false);
		}
	}
}
