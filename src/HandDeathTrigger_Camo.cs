using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class HandDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight;

	public object controller;

	public Transform handStarParticles;

	public GameObject hand;

	public AudioClip enemyPop;

	public AudioClip enemyHit;

	private bool dying;

	public HandDeathTrigger_Camo()
	{
		jumpHeight = 5f;
	}

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		CamoController controller = (CamoController)col.GetComponent(typeof(CamoController));
		// Only colliders tagged "Parent" kill the hand; the bounce needs a CamoController on that
		// same collider.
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
			((EnemyDestroyPlayer_Camo)col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
			// The hand is destroyed after the death animation and particle burst.
			Destroy(hand);
			((EnemyDestroyPlayer_Camo)col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
