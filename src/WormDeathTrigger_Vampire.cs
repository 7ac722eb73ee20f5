using UnityEngine;
using System.Collections;

public class WormDeathTrigger_Vampire : MonoBehaviour 
{
	//***Damage the King Slime***//
	//***When the player collides with the slime***//
	//***He gets damaged and is deactivated***//
	
	public float jumpHeight = 5.0f;
	public Transform wormStarParticles;   //or star explode particle
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	private VampireController controller;
	private GameObject apple;
	private EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
	private WormPatrol wormPatrol;
	private bool dying;
	
	/// <summary>
	/// Caches the tagged "Parent" object and its components once, so every hit uses the same player
	/// found at start.
	/// </summary>
	public virtual void Start ()
	{
		apple = GameObject.FindWithTag("Parent");
		controller = (VampireController)apple.GetComponent(typeof(VampireController));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire) apple.GetComponent(typeof(EnemyDestroyPlayer_Vampire));
        wormPatrol = (WormPatrol) worm.GetComponent(typeof(WormPatrol));
	}
	
	/// <summary>
	/// Runs as a coroutine so the death sequence spans one second of game time.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{
		// dying keeps a re-entry during the wait below from running the death again.
		if(col.tag == "Parent" && !dying)
		{
			dying = true;
			// The hit sound and super jump only happen when the "Parent" object had a
			// VampireController at start.
			if(controller != null){
			((AudioSource)worm.GetComponent(typeof(AudioSource))).enabled = false;
			AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
			
			controller.SuperJump(jumpHeight);
			}
			
			// Stopping the patrol keeps it from overwriting the worm's velocity during the die
			// animation.
			wormPatrol.enabled = false;
			worm.GetComponent<Animation>().Play("wormdie");
			//***While the worm dies, it can't destroy the player***//
			enemyDestroyPlayer.enabled = false;
			// The pop, particles and deactivation wait one second for the die animation.
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			Object.Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			// Deactivated rather than destroyed, so the worm object still exists and can be
			// reactivated.
			worm.SetActive(false);
			//***When the red apple is active, the enemy kills the player
			enemyDestroyPlayer.enabled = true;
		}
		
		yield break;
	}
}
