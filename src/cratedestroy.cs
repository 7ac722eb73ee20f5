/*
 * Destroys this crate when an object tagged "Player2" enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class cratedestroy : MonoBehaviour
{


	public virtual void OnTriggerEnter(Collider hit)
	{

		if (hit.gameObject.tag == "Player2")
			Destroy(gameObject);
	}
}
