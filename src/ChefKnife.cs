/*
 * Sends OnDeath to the object tagged Parent when it enters this trigger, then makes the collider
 * solid for two seconds so that no further trigger events fire in that time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChefKnife : MonoBehaviour {

	private GameObject player;

	public ChefKnife (){
	}

	public virtual void Start(){ 
		player = GameObject.FindWithTag("Parent");
	}

	public virtual IEnumerator OnTriggerEnter(Collider other){
		if(other.gameObject == player){
			//Apply damage to player here.
			player.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
			GetComponent<Collider>().isTrigger = false;
			yield return new WaitForSeconds(2);
			GetComponent<Collider>().isTrigger = true;
		}

	}
}
