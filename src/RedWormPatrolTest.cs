using UnityEngine;

public class RedWormPatrolTest : MonoBehaviour {
	
	public Transform[] pathpoint;
	public int currentPathPoint = 0;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	private Quaternion enemyRotate;
	public Transform player;
	public bool searchPlayer;
	public float viewDist = 10;
	public float maxPathDist = 40;
	
	public virtual void  Awake (){
		// Slot 0 is replaced by a point left where the enemy starts, so the array must hold at
		// least one element.
		pathpoint[0] = new GameObject("WormStart").transform;
		pathpoint[0].position = transform.position;
	}
	
	public virtual void  Update (){
		// Always moving towards the target pathpoint
		var newVelocity = new Vector3(0, 0, 0);
		
		var followingSearch = true;
		if (currentPathPoint < pathpoint.Length){
			var curPath = pathpoint[currentPathPoint].position;
			var dist = curPath - transform.position;
			dist.y = 0;
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, dist);
			newVelocity = GetComponent<Rigidbody>().velocity;
        
			// Change to the next pathpoint if we are within 1 meter to target pathpoint
			var playerDist = player.localPosition - transform.position;
			if (dist.magnitude < 1) {  
				// Within 1 m the index moves on, and the code below reads the next pathpoint this
				// frame (none past the last one).
				currentPathPoint ++; 
			}
		
			// Find angle the target pathpoint is relative to our forward axis
			var angle = Vector3.Angle(dist, transform.forward);
		
		
			// If the angle between the target and forward axis is more than 2
			// degrees, then turn
			if (angle > 2) {
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
				}
			else {
				if (searchPlayer == followingSearch){
				if(playerDist.magnitude < viewDist){	
					newVelocity = new Vector3(0,0,0);
			 		curPath = player.localPosition;
					newVelocity = (player.localPosition - transform.position).normalized * speed;
				}
					// The last check wins, so a player more than maxPathDist from the pathpoint is
					// ignored even inside viewDist.
					if(currentPathPoint < pathpoint.Length && (player.localPosition - pathpoint[currentPathPoint].localPosition).magnitude > maxPathDist){
				    curPath = pathpoint[currentPathPoint].localPosition;
				    newVelocity = dist.normalized * speed;
				}
					}else{	
						 newVelocity = dist.normalized * speed;
					}
			}
		}
		else if (loop) {
			// Resetting to 0 returns to the start transform; without loop, velocity is zeroed
			// every frame once the path ends.
			currentPathPoint = 0;
		}
		
		GetComponent<Rigidbody>().velocity = newVelocity;
	}
}
