using UnityEngine;

[System.Serializable]
public class wormcollision : MonoBehaviour
{
	private GameObject worm;
	private GameObject yellowapple;

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{

		worm = GameObject.FindWithTag("worm");
		yellowapple = GameObject.FindWithTag("Player2");
		// Destroys the worm that was hit, a body tagged "worm" with a rigidbody.
		if (hit.rigidbody && hit.gameObject.tag == "worm") {Destroy(hit.gameObject);}

	}
}
