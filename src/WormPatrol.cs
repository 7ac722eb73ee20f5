using UnityEngine;

public class WormPatrol : MonoBehaviour 
{
	//***This is the basic script for enemy movement***//
	
	public Transform[] pathpoint;   //***Create an array for waypoint transforms***//
	public int currentPathPoint;   //***Index for array***//
	public float speed = 5;       //***Movement speed of the enemy***//
	public bool loop = true;      //***Loops when on***//
	public float rotateSpeed = 500; //***Rotation speed of the enemy***//
	
	private Quaternion enemyRotate;  //***Quaternion for enemy rotation***//
	
	/// <summary>
	/// Entry 0 becomes a point left where the worm starts, so the array needs at least one slot
	/// and the loop returns there.
	/// </summary>
	public virtual void Awake ()
	{
		pathpoint[0] = new GameObject("WormStart").transform;  //***In enemy A the starting point of his patrol is assigned to waypoint array***//
		pathpoint[0].position = transform.position;
	}
	
	public virtual void Update ()
	{
		Vector3 velocity = Vector3.zero;
		if(currentPathPoint < pathpoint.Length)
		{
			Vector3 targetPosition = pathpoint[currentPathPoint].position; //***Target's transform***//
			Vector3 moveDirection = targetPosition - transform.position; //***Given its goal***//
			
			//***Zero out y to keep it level***//
			moveDirection.y = 0;
			
			//***Keep a copy of its current velocity***//
			velocity = GetComponent<Rigidbody>().velocity;
			
			//***See if we're there yet***//
			if (moveDirection.magnitude < 1)
			{
				//***And increment index if so***//
				currentPathPoint++;
			}
			
            // With moveDirection flattened to y = 0, the worm only turns and moves in the horizontal plane.
            float angle = Vector3.Angle(moveDirection, transform.forward);

			// Above 2 degrees the worm only turns; velocity keeps the rigidbody's current value, so it
			// drifts rather than stops while turning.
			if (angle > 2)  //rotate first then move
			{
			//***Create a rotation facing the target***//
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
			
			//***Rotate towards given rotation, by given degree per second***//
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
                       
			}
			else //***Otherwise set its velocity to unit vector toward target times speed***//
			{
				// Speed is constant whatever the distance; e.g. moveDirection = (3,0,4) and speed 5 gives
				// velocity (3,0,4).
				velocity = moveDirection.normalized * speed;	
			}
		}
		else if (loop)   //***Or, loop around to the first waypoint at enemy A***//
		{
			// When loop is off the index stays past the end, velocity stays zero and the worm stands
			// still for good.
			currentPathPoint =  0;
		}
			
		//***Finally replace old velocity with new***//
		GetComponent<Rigidbody>().velocity = velocity;	
		
	}
}
