/*
 * Sends OnDeath, then SpawnPoint, to whatever enters; objects without those handlers ignore them.
 */
using UnityEngine;

public class SandDeathTrigger : MonoBehaviour {
	
	
	public virtual void OnTriggerEnter(Collider other)
	{
		other.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		other.gameObject.SendMessage("SpawnPoint", SendMessageOptions.DontRequireReceiver);
	}
}
