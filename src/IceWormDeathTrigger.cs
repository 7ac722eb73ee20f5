/*
 * Kills an ice worm when the object tagged "Parent" enters this trigger, using the player
 * components and worm patrol cached in Start. The death stops the patrol and plays "wormdie". One
 * second later it plays a pop, spawns stars 2 units above the worm and deactivates the worm.
 */
using System;
using UnityEngine;

[Serializable]
public class IceWormDeathTrigger : MonoBehaviour
{
	public float jumpHeight;

	public Transform wormStarParticles;

	public GameObject iceWorm;

	public GameObject animatedWorm;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	public RedController controller;

	public GameObject apple;

	public EnemyDestroyPlayer enemyDestroyPlayer;

	public IceWormPatrol iceWormPatrol;

	private bool dying;

	public IceWormDeathTrigger()
	{
		jumpHeight = 5f;
	}

	public void Start()
	{
		apple = GameObject.FindWithTag("Parent");
		controller = (RedController)apple.GetComponent(typeof(RedController));
		enemyDestroyPlayer = (EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer));
		iceWormPatrol = (IceWormPatrol)iceWorm.GetComponent(typeof(IceWormPatrol));
	}

	public System.Collections.IEnumerator OnTriggerEnter(Collider col)
	{
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.gameObject == apple && !dying)
		{
			dying = true;
			// The worm is muted, the hit sound played and the player bounced by jumpHeight only
			// when a RedController was found.
			if (controller != null)
			{
				((AudioSource)iceWorm.GetComponent(typeof(AudioSource))).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
				controller.SuperJump(jumpHeight);
			}
			iceWormPatrol.enabled = false;
			animatedWorm.GetComponent<Animation>().Play("wormdie");
			// EnemyDestroyPlayer stays off for the one-second wait and is switched back on just
			// before the worm is deactivated.
			enemyDestroyPlayer.enabled = false;
			yield return new WaitForSeconds(1f);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
			Instantiate(wormStarParticles, iceWorm.transform.position + new Vector3(0f, 2f, 0f), wormStarParticles.transform.rotation);
			enemyDestroyPlayer.enabled = true;
			iceWorm.SetActive(false);
		}
	}

	public void Main()
	{
	}
}
