using UnityEngine;

[System.Serializable]
public class bluecollision : MonoBehaviour
{
	private GameObject worm;

	/// <summary>
	/// Any hit on a body with a rigidbody destroys the first object tagged "worm", whatever was
	/// hit.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{

		worm = (GameObject)GameObject.FindWithTag("worm");
		if (hit.rigidbody) {Destroy(worm);}

	}
}
