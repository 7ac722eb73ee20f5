using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

[System.Serializable]
public class KingFlightPath : MonoBehaviour {
	// AI control scheme
	public Transform[] pathpoint; // points where the king will travel
	public int currentPathPoint; // the point the king will travel to at any moment
	public float speed = 5; // king's speed
	public bool loop = true; // can the king repeat his path?
	public int pathCount; // determines if the king will attack
	public bool canCount = true; // count a path!
	public bool attacking; // is the king attacking?
	
	public AudioClip kingLaugh; // what sound does the king make when he attacks?
	public bool canPlaySound = true; // make the sound!
	
	public bool canMove; // can the king move once the dialog is over?
	
	public virtual void Awake () {
		// Overwrites the first path entry with the king's own transform, so point 0 always lies
		// where he is.
		pathpoint[0] = transform; // set's the first point as the king's position so at the beginning he can move without funky jerky behavior
		canMove = false;
	}

	public virtual void Update () {
		// MoveKing is started every frame once allowed, so several copies of its two second attack
		// wait can run at the same time.
		if(canMove == true || Time.timeScale != 1) // if the dialog is over or the time scale is not normal
		StartCoroutine(MoveKing()); // Should the control function be called?
	}
	
	// boss dialog
	public virtual void CanMove () { // this gets called from the RedController script when the dialog plays
		canMove = true;
	}
	
	// control function
	public virtual IEnumerator MoveKing () {
		Vector3 velocity = Vector3.zero;
		// Without loop, once the last point is reached velocity stays zero and the king stops.
		if(currentPathPoint < pathpoint.Length && !attacking) { // if the king knows what point to travel to, he'll set the vector3 towards the the current point he needs to travel
			Vector3 _point = pathpoint[currentPathPoint].position; // define the path point, vector3
			Vector3 direction = _point - transform.position; // define direction
			velocity = GetComponent<Rigidbody>().velocity; // player velocity
			// Within one unit the target is treated as reached; velocity keeps its current
			// rigidbody value for that frame.
			if(direction.magnitude < 1)  // once the king reaches the point
				currentPathPoint++; // he will find the next point to travel to
			else
				velocity = direction.normalized * speed; // this is the directive for the king to travel
		}
		else if(loop) // if the king does not know where to travel next, and he is allowed to loop, he'll find the first path point
			currentPathPoint = 0;
		
		GetComponent<Rigidbody>().velocity = velocity; // this makes the king fly
		
		// canCount makes reaching point 1 count once per lap; it is re-armed at point 2, so a path
		// shorter than three points counts only once.
		if(currentPathPoint == 1 && canCount) { // at the first point, a counter goes up by 1. 
			pathCount++;
			canCount = false; // makes sure the king doesn't count more than once when he visits that currentpoint
		}
		if(currentPathPoint == 2) // let the counter count again
			canCount = true;
		
		// After three laps the path is paused for an attack: forces of 700 down and left, then
		// after two seconds the lap counter resets to 0.
		if(pathCount >= 3) { // at the third visit to the first point, king will attack
			attacking = true;
			loop = false;
			GetComponent<Rigidbody>().AddForce(Vector3.down * 700); // force down
			GetComponent<Rigidbody>().AddForce(Vector3.left * 700);	// force to the left
			if(canPlaySound) { // control bool
				GetComponent<AudioSource>().clip = kingLaugh;
				GetComponent<AudioSource>().Play();
				canPlaySound = false;
			}
			yield return new WaitForSeconds(2); // wait 2 seconds
			canPlaySound = true;
			attacking = false; // 2 seconds are up, he'll resume his normal behavior
			Vector3 _point = pathpoint[1].position; // define the path point, vector3
			loop = true;
			pathCount = 0;
		}
	}
}
