using UnityEngine;

//This is for horizontally and vertically moving platforms.
[System.Serializable]
public class moving_platform_controller : MonoBehaviour
{

	public Vector3 targetA;
	public Vector3 targetB;
	public float platformMoveSpeed;
	public bool isVertical;
	public float platPos;

	public moving_platform_controller()
	{
		platformMoveSpeed = 0.1f;
		isVertical = true;
	}

	public virtual void Start()
	{
		// using layer 16 to ignore level collisions so moving platforms don't move backwards when walked into
		gameObject.layer = 16;

		// A random extra speed of 0.01 to 0.2 cycles per second keeps platforms from moving in
		// lockstep.
		platformMoveSpeed = platformMoveSpeed + Random.Range(0.01f, 0.2f);

		targetA = transform.position;
		targetB = transform.position;

		if (isVertical == true)
		{
			// The platform swings 4 units each way from where it starts, 8 in total.
			targetA.y = transform.position.y + 4; // change the value at the end to control how far the platform moves, same goes fort he targetB below.
			targetB.y = transform.position.y - 4;
		}
		else
		{

			targetA.x = transform.position.x + 4;
			targetB.x = transform.position.x - 4;

		}
	}

	public virtual void FixedUpdate()
	{

		// platPos runs from 1 down to 0 and back once per 1/platformMoveSpeed seconds. At 0.2 that
		// is a 5-second round trip, starting at targetA.
		platPos = Mathf.Cos(Time.time * platformMoveSpeed * 2 * Mathf.PI) * 0.5f + 0.5f;

		// change the zero below to the change the z axis of the platform
		transform.position = targetA * platPos + targetB * (1 - platPos);
		Vector3 position = transform.position;
		// Depth is pinned to z = 0, whatever z the scene gives the platform.
		position.z = 0;
		transform.position = position;

	}
}
