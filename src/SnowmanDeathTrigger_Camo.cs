/*
 * Runs the same death sequence as the plain snowman trigger, but for a collider with
 * CamoController and EnemyDestroyPlayer_Camo. It leaves the snowman's audio alone and destroys the
 * snowman object itself rather than a parent.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SnowmanDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight;

	public object controller;

	public Transform snowStarParticles;

	public GameObject snowman;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	private bool dying;

	public SnowmanDeathTrigger_Camo()
	{
		jumpHeight = 5f;
	}

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		// This is null when the collider lacks a CamoController, which skips only the hit sound
		// and the super jump.
		CamoController controller = (CamoController)col.GetComponent(typeof(CamoController));
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag("Parent") && !dying)
		{
			dying = true;
			if (controller != null)
			{
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
				controller.SuperJump(jumpHeight);
			}
			// The snowman takes the particle prefab's rotation before its death animation plays.
			snowman.transform.rotation = snowStarParticles.transform.rotation;
			snowman.GetComponent<Animation>().Play("SnowManDie");
			((EnemyDestroyPlayer_Camo)col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			UnityEngine.Object.Instantiate(snowStarParticles, snowman.transform.position, snowStarParticles.transform.rotation);
			// The entering object's EnemyDestroyPlayer_Camo is switched back on after this
			// destroy.
			UnityEngine.Object.Destroy(snowman);
			((EnemyDestroyPlayer_Camo)col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
