using UnityEngine;

public class WormPatrolMenu : MonoBehaviour 
{
	//***This is the basic script for enemy movement***//
	
	public Transform[] pathpoint;   //***Create an array for waypoint transforms***//
	public int currentPathPoint;   //***Index for array***//
	public float speed = 5;       //***Movement speed of the enemy***//
	public bool loop = true;      //***Loops when on***//
	public float rotateSpeed = 500; //***Rotation speed of the enemy***//
	public GameObject apple;
	
	private Quaternion enemyRotate;  //***Quaternion for enemy rotation***//
	
	/// <summary>
	/// Entry 0 becomes a point left where the worm starts, which needs a non-empty pathpoint array.
	/// </summary>
	public virtual void Awake ()
	{
		pathpoint[0] = new GameObject("WormStart").transform;  //***In enemy A the starting point of his patrol is assigned to waypoint array***//
		pathpoint[0].position = transform.position;
	}
	
	public virtual void Update ()
	{
        // The apple is shown only while the worm heads for waypoint 1 and hidden for every other
        // index.
        if (currentPathPoint == 1)
        { apple.SetActive(true); }
        else { apple.SetActive(false); }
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
			
            // Measured on the flattened direction, so height differences never change the turn
            // test.
            float angle = Vector3.Angle(moveDirection, transform.forward);

			// While turning, the old rigidbody velocity is kept instead of being set to zero.
			if (angle > 2)  //rotate first then move
			{
			//***Create a rotation facing the target***//
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
			
			//***Rotate towards given rotation, by given degree per second***//
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
                       
			}
			else //***Otherwise set its velocity to unit vector toward target times speed***//
			{
				// Constant speed toward the waypoint; a waypoint less than 1 unit away has already
				// moved the index on.
				velocity = moveDirection.normalized * speed;	
			}
		}
		else if (loop)   //***Or, loop around to the first waypoint at enemy A***//
		{
			// With loop off, velocity stays zero every frame after the last waypoint.
			currentPathPoint =  0;
		}
			
		//***Finally replace old velocity with new***//
		GetComponent<Rigidbody>().velocity = velocity;	
		
	}
}
