/*
 * Kills a turret spider when the object tagged Parent enters this trigger. Start caches that
 * object, its RedController and EnemyDestroyPlayer, the turretIA on spiderParent and the spider
 * model. On entry the trigger stops the turret, plays the death animation and bounces the player.
 * After one second it spawns star particles and deactivates spiderParent.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SpiderDeathTrigger : MonoBehaviour
{
	public float jumpHeight;

	public Transform spiderStarParticles;

	private GameObject spider;

	public GameObject spiderParent;

	private GameObject apple;

	public AudioClip spiderHit;

	public AudioClip enemyPop;

	private RedController controller;

	private turretIA spiderTurret;

	private EnemyDestroyPlayer enemyDestroyPlayer;

	private bool dying;

	public SpiderDeathTrigger()
	{
		jumpHeight = 5f;
	}

	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
		controller = (RedController)apple.GetComponent(typeof(RedController));
		spiderTurret = (turretIA)spiderParent.GetComponent(typeof(turretIA));
		enemyDestroyPlayer = (EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer));
		// The spider model is the child of this trigger's spider parent that is tagged "spider".
		foreach (Transform child in spiderParent.transform)
			if (child.tag == "spider") spider = child.gameObject;
	}

	/// <summary>
	/// Matches the cached object itself, not its tag, so only the object found in Start sets off
	/// the death.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.gameObject == apple && !dying)
		{
			dying = true;
			if (controller != null)
			{
				AudioSource.PlayClipAtPoint(spiderHit, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
				controller.SuperJump(jumpHeight);
			}
			spiderTurret.enabled = false;
			spider.GetComponent<Animation>().Play("spiderDeath");
			enemyDestroyPlayer.enabled = false;
			yield return new WaitForSeconds(1);
			// Unlike the snowman triggers, the pop sound plays at the camera's own position.
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position);
			UnityEngine.Object.Instantiate(spiderStarParticles, spiderParent.transform.position, spiderStarParticles.transform.rotation);
			enemyDestroyPlayer.enabled = true;
			// The parent is deactivated, not destroyed, and dying is never cleared, so this
			// trigger stays spent even if the object is turned back on.
			spiderParent.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
