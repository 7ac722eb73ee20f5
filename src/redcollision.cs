/*
 * Destroys the object tagged "Player" when this controller hits anything with a rigidbody.
 */
using UnityEngine;

[System.Serializable]
public class redcollision : MonoBehaviour
{
	private GameObject redapple;

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{

		redapple = GameObject.FindWithTag("Player");
		if (hit.rigidbody) {Destroy(redapple);}

	}
}
