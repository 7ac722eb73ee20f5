using UnityEngine;

[System.Serializable]
public class iphonemovement : MonoBehaviour
{

	public Transform spawnPoint;
	public bool canControl;
	// the main speed of the character
	public float speed;
	// the character controller attached to this object
	private CharacterController controller;

	public iphonemovement()
	{
		canControl = true;
		speed = 10f;
	}


	public virtual void Awake()
	{
		// at the start, find the character controller for the object
		controller = (CharacterController)GetComponent(typeof(CharacterController));

		// and start the function SpawnPoint at the beginning
		SpawnPoint();
	}

	public virtual void SpawnPoint()
	{
		// this sets the initial position to that of an empty game object 
		transform.position = spawnPoint.position;
	}

	// called when anything happens that causes us to spawn back to the beginning
	public virtual void OnDeath()
	{

		// go back to the spawn
		SpawnPoint();
	}

	public virtual void Update()
	{
		
		// use the tilt of the iphone to control movement in the x-direction
		Vector3 dir = Vector3.zero;		
		// Tilting the device along its y axis drives horizontal movement, with the sign flipped.
		dir.x = -Input.acceleration.y;
		
		// avoid going too fast
		if (dir.sqrMagnitude > 1)
			dir.Normalize();
		
		
		// Scaling by deltaTime keeps speed frame-rate independent. A full tilt at 10 speed moves
		// 10 units per second.
		dir *= Time.deltaTime;
		
		// and move us
		transform.Translate(dir * speed);

	}
}
