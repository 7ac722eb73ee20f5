using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

/// <summary>
/// Drives the king's three hit fight: each touch by the apple counts one hit, and the third ends
/// the stage.
/// </summary>
[System.Serializable]
public class KingDeathTrigger : MonoBehaviour {
	
	public float jumpHeight = 5.0f; // the behaviour of the apple when hit by the lumbricus
	
	// objects
	public Transform wormStarParticles; // the particle system that spawns when the king is hit
	public GameObject kingWorm; // the king's mesh
	public GameObject kingParent; // the king parent object
	private GameObject apple; // the apple that gets everybody in trouble
	public Camera camera1; 
	public Camera camera2;
	public int hitCount; // the number of times the king's been hit
	
	// bomb stuff
	public Transform bomb;
	public Transform explosion;
	public Transform bombDropPoint; // where the bombs spawn
	
	// the apple at the end of the level that transports to the next boss
	private GameObject greenApple;
	private GameObject kingCollider;
	
	// sounds
	public AudioClip lumbricusHit;
	public AudioClip lumbricusTaunt;
	public AudioClip lumbricusIdle;
	public AudioClip bombDrop;
	public AudioClip enemyPop; // if the lumbricusis popping instead of the king being hit, play this sound instead
	public GameObject gameMusic;
	public AudioClip bossDefeated; // what sounds play when the king dies?
	private RedController controller;
	
	public virtual void Awake () {
		greenApple = GameObject.FindWithTag("Finish");
		kingCollider = GameObject.FindWithTag("kingWorm");
		apple = GameObject.FindWithTag("Parent");
		controller = (RedController)apple.GetComponent(typeof(RedController));
	}
	
	/// <summary>
	/// Bombs start six seconds after load: a five second wait, then a one second InvokeRepeating
	/// delay, repeating every two seconds.
	/// </summary>
	public virtual IEnumerator Start () {
		greenApple.SetActive(false);
		camera1.enabled = true;
		camera2.enabled = false;
		hitCount = 0; // the number of time the king's been hit
		yield return new WaitForSeconds(5);
		InvokeRepeating("Bomb", 1, 2);
	}

	/// <summary>
	/// KillKing raises hitCount before the 0.1 second wait, so on the third touch hitCount is
	/// already 3 here and the hit sequence below is skipped.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider col ) {
		if(col.gameObject == apple) {
			if(controller != null) {
			apple.GetComponent<AudioSource>().PlayOneShot(lumbricusHit); 
			apple.GetComponent<AudioSource>().PlayOneShot(enemyPop);
			controller.SuperJump(jumpHeight);
			}
			StartCoroutine("KillKing");
			yield return new WaitForSeconds(.1f);
			if(hitCount < 3) {
				kingWorm.GetComponent<Animation>().CrossFade("kinghit");
				Instantiate(wormStarParticles, kingWorm.transform.position + new Vector3(-3, 2, -12), wormStarParticles.transform.rotation);
				((EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
				((KingFlightPath)kingParent.GetComponent(typeof(KingFlightPath))).enabled = false;
				// With the trigger off, further touches cannot start another hit until the trigger
				// is restored near the end of this sequence.
				GetComponent<Collider>().isTrigger = false;
				// Stops the bomb loop; it restarts after the sequence at one second intervals,
				// faster than the opening two.
				CancelInvoke();
				yield return new WaitForSeconds(.9f);
				GetComponent<AudioSource>().PlayOneShot(lumbricusIdle);
			((RedController)apple.GetComponent(typeof(RedController))).SpawnPoint();
			kingParent.GetComponent<Rigidbody>().AddForce(Vector3.up * 1000);
			kingWorm.GetComponent<Animation>().Play("kingflight");
			camera1.enabled = false;
			camera2.enabled = true;
			yield return new WaitForSeconds(1);
			((RedController)apple.GetComponent(typeof(RedController))).enabled = false;
			yield return new WaitForSeconds(2);
			GetComponent<AudioSource>().PlayOneShot(lumbricusTaunt);
			kingWorm.GetComponent<Animation>().Stop("kingflight");
			yield return new WaitForSeconds(1);
			((RedController)apple.GetComponent(typeof(RedController))).enabled = true;
			GetComponent<Collider>().isTrigger = true;
			camera1.enabled = true;
			camera2.enabled = false;
			((EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer))).enabled = true;
			((KingFlightPath)kingParent.GetComponent(typeof(KingFlightPath))).enabled = true;
			kingWorm.GetComponent<Animation>().Play("kingflight");
			yield return new WaitForSeconds(5);
			InvokeRepeating("Bomb", 1, 1);
			}
		}
	}
	
	/// <summary>
	/// Called on every touch; hitCount goes 1, 2, 3 and the death sequence runs only when it
	/// reaches 3 or more.
	/// </summary>
	public virtual IEnumerator KillKing () {
		hitCount++;
		if(hitCount >= 3) {
			((RedController)apple.GetComponent(typeof(RedController))).SpawnPoint();
			((RedController)apple.GetComponent(typeof(RedController))).canControl = false;
			// Both king colliders become triggers so the dead king no longer blocks the apple
			// while it is pushed upward.
			kingCollider.GetComponent<Collider>().isTrigger = true;
			kingParent.GetComponent<Collider>().isTrigger = true;
			CancelInvoke();
			kingWorm.GetComponent<Animation>().Play("kingdeath");
			camera2.enabled = true;
			camera1.enabled = false;
			((KingFlightPath)kingParent.GetComponent(typeof(KingFlightPath))).enabled = false;
			kingParent.GetComponent<Rigidbody>().AddForce(Vector3.up * 2000);
			yield return new WaitForSeconds(2);
			((Boss1UI)apple.GetComponent(typeof(Boss1UI))).pauseEnd = true;
	
			yield return new WaitForSeconds(2); // time until you're transported
			
			// end of stage
			
				gameMusic.GetComponent<AudioSource>().Stop(); // stops the music
				((RedController)apple.GetComponent(typeof(RedController))).canControl = true;
				greenApple.SetActive(true);
				greenApple.GetComponent<Rigidbody>().useGravity = true;
				camera1.enabled = true;
				camera2.enabled = false;
				((YellowCameraScrolling)camera1.GetComponent(typeof(YellowCameraScrolling))).distance = 15;
			// now let's play the end of stage sounds
			apple.GetComponent<AudioSource>().clip = bossDefeated;
			apple.GetComponent<AudioSource>().volume = .5f;
			apple.GetComponent<AudioSource>().Play();

			// Disabled last, after the reward apple and end music are set up, so those steps
			// finish first.
			kingParent.SetActive(false);
		}
	}
	
	public virtual void Bomb () {
		Instantiate(bomb, bombDropPoint.transform.position, bomb.transform.rotation);
		apple.GetComponent<AudioSource>().PlayOneShot(bombDrop);
	}
	
	
	/// <summary>
	/// Unity calls Reset in the editor; it makes sure a trigger collider exists for OnTriggerEnter.
	/// </summary>
	public virtual void Reset () {
		// reset the collider
		if(GetComponent<Collider>() == null)
			this.gameObject.AddComponent(typeof(BoxCollider));
		GetComponent<Collider>().isTrigger = true;
	}
}
