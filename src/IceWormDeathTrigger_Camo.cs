/*
 * Kills an ice worm when the object tagged "Parent" enters this trigger, using the CamoController
 * and EnemyDestroyPlayer_Camo found on that object in Start. The worm's patrol stops and "wormdie"
 * plays. One second later stars spawn 2 units above the worm and it is deactivated.
 */
using System;
using UnityEngine;

[Serializable]
public class IceWormDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight;

	public Transform wormStarParticles;

	public GameObject iceWorm;

	public GameObject animatedWorm;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	public CamoController controller;

	public GameObject apple;

	public EnemyDestroyPlayer_Camo enemyDestroyPlayer;

	public IceWormPatrol iceWormPatrol;

	private bool dying;

	public IceWormDeathTrigger_Camo()
	{
		jumpHeight = 5f;
	}

	public void Start()
	{
		apple = GameObject.FindWithTag("Parent");
		controller = (CamoController)apple.GetComponent(typeof(CamoController));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Camo)apple.GetComponent(typeof(EnemyDestroyPlayer_Camo));
		iceWormPatrol = (IceWormPatrol)iceWorm.GetComponent(typeof(IceWormPatrol));
	}

	public System.Collections.IEnumerator OnTriggerEnter(Collider col)
	{
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.gameObject == apple && !dying)
		{
			dying = true;
			// Without a CamoController, the worm keeps its sound and the player gets no bounce,
			// but the death still runs.
			if (controller != null)
			{
				((AudioSource)iceWorm.GetComponent(typeof(AudioSource))).enabled = false;
				// Both sounds go through the player's AudioSource as one-shots, so neither cuts
				// off a clip it is already playing.
				apple.GetComponent<AudioSource>().PlayOneShot(wormHit);
				controller.SuperJump(jumpHeight);
			}
			iceWormPatrol.enabled = false;
			animatedWorm.GetComponent<Animation>().Play("wormdie");
			enemyDestroyPlayer.enabled = false;
			yield return new WaitForSeconds(1f);
			apple.GetComponent<AudioSource>().PlayOneShot(enemyPop);
			Instantiate(wormStarParticles, iceWorm.transform.position + new Vector3(0f, 2f, 0f), wormStarParticles.transform.rotation);
			enemyDestroyPlayer.enabled = true;
			iceWorm.SetActive(false);
		}
	}

	public void Main()
	{
	}
}
