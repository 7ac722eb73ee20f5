/*
 * Makes this collider a trigger while the Parent-tagged player is 2 or more units away in x, and
 * solid when closer, e.g. at 1.5.
 */
using UnityEngine;

public class ReindeerDeathTrigger : MonoBehaviour {

	private GameObject player;
	
	public float distance;
	
	public virtual void  Awake (){
	
	player = GameObject.FindWithTag("Parent");
	}
	public virtual void	Update (){
	
	distance = player.transform.position.x - transform.position.x;
	
	if (distance >= 2 || distance <= -2) {
	
	GetComponent<Collider>().isTrigger = true;
	
		}
		else {
		
		GetComponent<Collider>().isTrigger = false;
		}
	
	}
}
