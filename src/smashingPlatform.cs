using UnityEngine;

[System.Serializable]
public class smashingPlatform : MonoBehaviour
{

	// the end and starting points of the trail
	public Vector3 endPoint;
	public Vector3 startPoint;
	// the length of time in which the trail will travel
	public float duration;
	// the amount of time that has passed since the trail was started
	private float step;
	// if currently moving back we have to subtract percentage rather than add it
	private bool movingBack;

	public smashingPlatform()
	{
		endPoint = new Vector3(400, 35, 0);
		// Starting values only; Start replaces startPoint with the scene position.
		startPoint = new Vector3(400, 40, 0);
		duration = 1f;


	}

	public virtual void Start()
	{

		// set the starting point to the original position of the prefab in the scene.  
		startPoint = transform.position;

	}

	public virtual void FixedUpdate()
	{

		// calculate the percentage of time passed
		float pctToAdd = Time.deltaTime / duration;

		// if it's moving back we need to subtract for it to go back
		if (movingBack == true) step -= pctToAdd; else step += pctToAdd;
			
		// account for floating point errors
		step = Mathf.Clamp01(step);

		// set the RigidBody to a position lerped along the length of the trail
		// remembering that step ranges in value from 0 to 1
		GetComponent<Rigidbody>().MovePosition(Vector3.Lerp(startPoint, endPoint, step));

		// if the trail has reached the end it needs to go back in the other
		// direction so we reverse a few things
		if (step == 1f) movingBack = true;
		else if (step == 0) movingBack = false;
	}
}
