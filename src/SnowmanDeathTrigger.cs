/*
 * Kills a snowman when a collider tagged Parent enters this trigger. It bounces the player and
 * plays the death animation and sounds. After one second it spawns star particles and destroys the
 * snowman's parent object.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SnowmanDeathTrigger : MonoBehaviour
{
	public float jumpHeight;

	public object controller;

	public Transform snowStarParticles;

	public GameObject snowman;

	public GameObject snowmanParent;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	private bool dying;

	public SnowmanDeathTrigger()
	{
		jumpHeight = 5f;
	}

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		// This is null when the entering collider has no RedController. In that case the hit
		// sound, the snowman audio switch-off and the super jump are skipped.
		RedController controller = (RedController)col.GetComponent(typeof(RedController));
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag("Parent") && !dying)
		{
			dying = true;
			if (controller != null)
			{
				((AudioSource)snowman.GetComponent(typeof(AudioSource))).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
				controller.SuperJump(jumpHeight);
			}
			snowman.transform.rotation = snowStarParticles.transform.rotation;
			snowman.GetComponent<Animation>().Play("SnowManDie");
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
			// The entering object's EnemyDestroyPlayer stays disabled through this wait and is
			// switched back on only after the parent is destroyed.
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			UnityEngine.Object.Instantiate(snowStarParticles, snowman.transform.position, snowStarParticles.transform.rotation);
			UnityEngine.Object.Destroy(snowmanParent);
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
