using UnityEngine;

[System.Serializable]
[AddComponentMenu("Cameras/2d Camera")]
public class camera_controller : MonoBehaviour
{

	// The target we are following
	public Transform target;
	// The distance of height that the camera will follow the target
	public float height;
	// How much we try to look ahead
	public float lookAheadScale;
	// How smoothly the camera is to follow the target
	// The higher the value the quicker the camera will follow 0.01 will follow a lot slower than 0.5	
	public float smooth;
	// The following is our cameras default size - this can be changed with pinch to zoom
	public int orthoSize;
	// Vector3 which will hold the positon the camera will try and reach
	private Vector3 wantedPosition;
	// Whether the camera is held in place
	private bool freeze;

	public camera_controller()
	{
		smooth = 0.5f;
		// The following is our cameras default size - this can be changed with pinch to zoom
		orthoSize = 12;

	}

	// The camera sets the target it was given at the start of the level.
	public virtual void Start()
	{
		SetTarget(target);
	}

	// Run once at the start of the level - set the target
	public virtual void SetTarget(Transform newTarget)
	{
		target = newTarget;
		wantedPosition.z = target.position.z - 10;
		// Set the small (Orthographic camera) to display the needed size
		GetComponent<Camera>().orthographicSize = orthoSize;
	}

	// Stop the Camera Moving  // Set the boolean to true to stop the camera moving
	public virtual void HoldCamera()
	{
		freeze = true;
	}

	// Start the Camera Moving  // Set the boolean to false to start the camera moving again
	public virtual void ReleaseCamera()
	{
		freeze = false;
	}

	// Script starts when all other game scripts have been updated
	// This is helpful to preven the camera from lagging behind.
	public virtual void LateUpdate()
	{
		// If there is no target then do not start the camera moving.
		if (!target || freeze)
		{
			return;
		}

		// Set our postion x to the Targets x
		wantedPosition.x = target.position.x;
		// Set our postion y to the Targets y plus the height
		wantedPosition.y = target.position.y + height;

		// reset we are trying to look towards based on the look ahead scale.
		wantedPosition.x = wantedPosition.x + (target.GetComponent<Rigidbody>().velocity.x * lookAheadScale);
		// Their our new camera position will be set
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * smooth);
	}
}
