/*
 * Kills a flying worm when a collider tagged Parent enters its trigger. If that collider has a
 * PlatformerController, the AudioSource on wormParent is turned off, a hit clip plays and the
 * player is bounced by jumpHeight. The death animation plays and the collider's
 * Platformer_EnemyDestroyPlayer is disabled for one second. After that, a pop clip and star
 * particles play, wormParent is destroyed and the component is enabled again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlyingWormDeathTrigger_Platformer : MonoBehaviour {
	public float jumpHeight = 5.0f;
	public System.Object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public GameObject wormParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;
	
	public virtual IEnumerator OnTriggerEnter (Collider col) {
		var controller = (PlatformerController)col.GetComponent(typeof(PlatformerController));
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag("Parent") && !dying) {
			dying = true;
			if (controller != null) {
				((AudioSource)wormParent.GetComponent(typeof(AudioSource))).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit,Camera.main.transform.position+new Vector3(0,0,5));
			
				controller.SuperJump(jumpHeight);
			}
			
			worm.GetComponent<Animation>().Play("BookDeath");
			((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
			yield return new WaitForSeconds(1.0f);
			
			AudioSource.PlayClipAtPoint(enemyPop,Camera.main.transform.position+new Vector3(0,0,5));
			// Stars appear 2 units above the worm and use the prefab's own rotation.
			GameObject.Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2.0f, 0), wormStarParticles.transform.rotation);
			
			GameObject.Destroy(wormParent);
			((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = true;
		}
	}
}
