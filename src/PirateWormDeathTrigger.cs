/*
 * Kills the pirate worm when an object tagged Parent enters. A RedController also silences the
 * pirate, plays a hit sound and super-jumps. The patrol stops and the death animation plays. After
 * 0.7 seconds a pop sound and star particles follow, and the pirate parent is destroyed.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class PirateWormDeathTrigger : MonoBehaviour
{
	public float jumpHeight = 5;

	public object controller;

	public Transform wormStarParticles;

	public GameObject worm;

	public GameObject pirateParent;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	private bool dying;

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		RedController controller = (RedController)col.GetComponent(typeof(RedController));
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag("Parent") && !dying)
		{
			dying = true;
			if (controller != null)
			{
				((AudioSource)pirateParent.GetComponent(typeof(AudioSource))).enabled = false;
				// The clip plays 5 world units along z from the main camera, not at the worm's
				// position.
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			((PirateWormPatrol)pirateParent.GetComponent(typeof(PirateWormPatrol))).enabled = false;
			worm.GetComponent<Animation>().Play("PirateDeath");
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
			yield return new WaitForSeconds(0.7f);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			Destroy(pirateParent);
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = true;
		}
	}

	public virtual void Main()
	{
		
	}
}
