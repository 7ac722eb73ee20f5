using UnityEngine;

[System.Serializable]
public class bluecollision : MonoBehaviour
{
	private GameObject worm;

	/// <summary>
	/// A hit on a body tagged "worm" with a rigidbody destroys that worm.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{

		worm = GameObject.FindWithTag("worm");
		if (hit.rigidbody && hit.gameObject.tag == "worm") {Destroy(hit.gameObject);}

	}
}
