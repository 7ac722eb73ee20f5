/*
 * Chases the player with a rigidbody. Within viewDist, and while the player is lower, velocity
 * points straight at the player at speed. The collider is solid within 10 units and a trigger
 * beyond that. When the player is higher and more than 30 units away, an upward force is added
 * each frame. Beyond viewDist the velocity is set to almost zero.
 */
using UnityEngine;

[System.Serializable]
public class GhostWormPatrol_Camo : MonoBehaviour {
	public float speed = 10;
	public float rotateSpeed = 300;
	
	private Quaternion enemyRotate;
	
	public float viewDist = 40;
	public Transform player;
	
	private float damp = 5;

	private GameObject apple;

	public virtual void  Awake () {
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void  Update () {
		var direction = player.position - transform.position;
		
		if (direction.magnitude < 10) {
			GetComponent<Collider>().isTrigger = false;
		} else {
			GetComponent<Collider>().isTrigger = true;
		}
		
		if (direction.magnitude < viewDist) {		
			if (player.position.y < transform.position.y) {
				Vector3 chaseVelocity = GetComponent<Rigidbody>().velocity;
				chaseVelocity = direction.normalized * speed;
				GetComponent<Rigidbody>().velocity = chaseVelocity;
			}
		}
		
		float angle = Vector3.Angle(direction, transform.forward);
		
		// The worm turns only when it is more than 2 degrees off the player's direction, turning
		// at most rotateSpeed degrees per second.
		if (angle > 2) {
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, direction);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
		}
		
		if (player.position.y > transform.position.y && direction.magnitude > 30) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * 500);
		}
		
		if (direction.magnitude > viewDist) {
			GetComponent<Rigidbody>().velocity = new Vector3(0.001f,0.001f,0.001f);
		}
	}
}
