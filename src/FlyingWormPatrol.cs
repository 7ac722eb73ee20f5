/*
 * Moves a rigidbody worm along its path points. It turns toward the current point, and only sets
 * velocity straight at it once it faces within 2 degrees. Coming within 1 unit moves it on to the
 * next point. After the last point it either restarts at slot 0, its start position, or stops with
 * zero velocity.
 */
using UnityEngine;

[System.Serializable]
public class FlyingWormPatrol : MonoBehaviour {
	public Transform[] pathpoint;
	public int currentPathPoint;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	
	private Quaternion enemyRotate;

	public virtual void  Awake () {
		// Slot 0 becomes a point left where the worm starts, so the array must have at least one
		// element and the loop returns there.
		pathpoint[0] = new GameObject("WormStart").transform;
		pathpoint[0].position = transform.position;
	}
	
	public virtual void  Update () {
		Vector3 velocity = Vector3.zero;
		if (currentPathPoint < pathpoint.Length) {
			var target = pathpoint[currentPathPoint].position;
			var toTarget = target - transform.position;
			// Starting from the existing velocity lets the worm keep drifting while it turns,
			// because only the aligned branch replaces it.
			velocity = GetComponent<Rigidbody>().velocity;
			
			if (toTarget.magnitude < 1.0f) {
				currentPathPoint++;
			}
			
			float angle = Vector3.Angle(toTarget, transform.forward);
			
			if (angle > 2) {
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, toTarget);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			} else {
				velocity = toTarget.normalized * speed;
			}
		} else if (loop) {
			currentPathPoint = 0;
		}
		
		GetComponent<Rigidbody>().velocity = velocity;
	}
}
