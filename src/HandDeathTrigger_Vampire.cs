using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class HandDeathTrigger_Vampire : MonoBehaviour
{
	public AudioClip enemyHit;

	public float jumpHeight;

	public object controller;

	public Transform handStarParticles;

	public GameObject hand;

	public AudioClip enemyPop;

	private bool dying;

	public HandDeathTrigger_Vampire()
	{
		jumpHeight = 5f;
	}

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		VampireController controller = (VampireController)col.GetComponent(typeof(VampireController));
		// Only colliders tagged "Parent" kill the hand; the bounce needs a VampireController on
		// that same collider.
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag("Parent") && !dying)
		{
			dying = true;
			if (controller != null)
			{
				AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				// Bounces the player off the hand using jumpHeight, 5 by default.
				controller.SuperJump(jumpHeight);
			}
			((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
			hand.GetComponent<Animation>().Play("HandDeath");
			((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
			// The hand is destroyed after the death animation and particle burst.
			Destroy(hand);
			((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
