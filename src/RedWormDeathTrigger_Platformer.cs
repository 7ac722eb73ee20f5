using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedWormDeathTrigger_Platformer : MonoBehaviour
{
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
		// Jump up and kill enemy when stomped below
		PlatformerController controller = (PlatformerController)col.GetComponent(typeof(PlatformerController));
		
		
		// dying keeps a re-entry during the wait below from running the death again.
		if (col.CompareTag ("Parent") && !dying){
			dying = true;
			// Apply jump impulse for new jump height
			if (controller != null){

                ((AudioSource)worm.GetComponent(typeof(AudioSource))).enabled = false;

                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5.0f));

                controller.SuperJump(jumpHeight);
			}
			
			// Don't move while dead
			((RedWormPatrol)worm.GetComponent(typeof(RedWormPatrol))).enabled = false;
			// Play death animation on the worm child
			worm.GetComponent<Animation>().Play("wormdie");
			((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
			yield return new WaitForSeconds(1.0f);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5.0f));
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0,2.0f,0), wormStarParticles.transform.rotation);
			Destroy(worm);
			((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = true;
		}
	}
}
