using UnityEngine;

public class ZoomCaveSideTrigger : MonoBehaviour 
{
	//***Zoom camera that goes left and right***// //timed with audio basically
	public Camera camera5;
	public Camera camera2;
	
	private GameObject apple;
	
	/// <summary>
	/// camera5 starts off, so camera2 (or another camera) renders until the trigger is hit.
	/// </summary>
	public virtual void Start ()
	{
		camera5.enabled = false;
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		// Only the tagged "Parent" object found at start switches to camera5.
		if(other.gameObject == apple)
		{
		camera5.enabled = true;
		camera2.enabled = false;
		}
	}
}
