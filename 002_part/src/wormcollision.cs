using UnityEngine;

[System.Serializable]
public class wormcollision : MonoBehaviour
{
	private GameObject worm;
	private GameObject yellowapple;

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{

		worm = (GameObject)GameObject.FindWithTag("worm");
		yellowapple = (GameObject)GameObject.FindWithTag("Player2");
		// Destroys the first object tagged "worm" whenever the hit collider has a rigidbody.
		if (hit.rigidbody) {Destroy(worm);}

	}
}
