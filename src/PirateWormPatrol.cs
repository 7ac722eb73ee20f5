/*
 * Keeps a pirate worm idling until its target comes within detectRange, then has it strike. Each
 * frame Update casts a ray toward the target. When the target is in range, the frame starts a new
 * PirateStrike coroutine; when it is out of range, the worm returns to idle once no strike is
 * playing.
 */
using UnityEngine;
using System.Collections;

public class PirateWormPatrol : MonoBehaviour {
	
	public Transform target;
	public GameObject pirateWorm;
	public float detectRange = 30;
	public float rotateSpeed = 10;
	
	private bool inRange;
	
	public void Start () {
		
		pirateWorm.GetComponent<Animation>().Play("PirateIdle");
		// With Once, a strike ends after a single play, so the IsPlaying check in Update can fall
		// back to idle.
		pirateWorm.GetComponent<Animation>()["PirateStrike"].wrapMode = WrapMode.Once;
		pirateWorm.GetComponent<Animation>()["PirateIdle"].wrapMode = WrapMode.Loop;
		
	}
	
public void Update () {

    RaycastHit hit;
    
    var direction = target.position - transform.position;
    float distance = direction.magnitude;
    
    // The ray has no length limit and counts a hit on any collider, not only the target; range is
    // judged by distance alone.
    if (Physics.Raycast(transform.position, direction, out hit)){
    
    	if (distance <= detectRange){
    		
    		StartCoroutine (PirateStrike());
    		
    		}

		else if (distance > detectRange){
			
			if (pirateWorm.GetComponent<Animation>().IsPlaying("PirateStrike")){
			}
			else {
				
				pirateWorm.GetComponent<Animation>().Play("PirateIdle");
			}
		}
		
    }

	}
	
	public IEnumerator PirateStrike () {
		
            var targetDirection = target.position - transform.position;
       		// Zeroing y keeps the turn about the vertical axis only.
       		targetDirection.y = 0;
       		
       		pirateWorm.GetComponent<Animation>().Play("PirateStrike");
       		
			yield return new WaitForSeconds (1);
       		
       		var rotate = Quaternion.LookRotation(targetDirection);
			// The turn uses the direction captured before the wait. At 60 fps it moves 10/60,
			// about 0.17, of the way there.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * rotateSpeed);
	}
}
