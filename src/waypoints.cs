/*
 * Sets the rigidbody's velocity toward each waypoint in turn at speed, moving on to the next when
 * within 1 unit. After the last waypoint it restarts at index 0 if loop is set, and otherwise
 * stops.
 */
using UnityEngine;

[System.Serializable]
public class waypoints : MonoBehaviour
{
	
    public Transform[] waypoint;
    public float speed;
    private int currentWaypoint;
    public bool loop;
	
    public waypoints()
	 {
		speed = 5;
		loop = true;
			  
		  }
	
    public virtual void Update()
	{
        Vector3 vel = default(Vector3);
		
        if (currentWaypoint < waypoint.Length)
		{
			
            Vector3 target = waypoint[currentWaypoint].position;
            Vector3 moveDir = target - transform.position;
            vel = GetComponent<Rigidbody>().velocity;
			
            // On the frame a waypoint is reached, the existing velocity is kept.
            if (moveDir.magnitude < 1) currentWaypoint++;
            else vel = moveDir.normalized * speed;
			
        }
		
        else if (loop)
		{
			// vel stays zero here, so the body halts for one frame when the route wraps.
			currentWaypoint = 0;
		}
        else vel = Vector3.zero;
		
        GetComponent<Rigidbody>().velocity = vel;
    }
}
