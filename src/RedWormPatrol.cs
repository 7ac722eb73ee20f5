/*
 * Moves a worm enemy through its CharacterController. Start caches the Parent-tagged object as the
 * target. Each frame, Update casts a ray toward the target; on any hit it turns the worm toward it
 * and, within detectRange, walks at moveSpeed. With no target the worm wanders through Idle. All
 * movement goes through MoveCharacter, which adds gravity.
 */
using UnityEngine;

public class RedWormPatrol : MonoBehaviour {
	
	 private GameObject target;
	 
	 public float gravity = 20;
     public float moveSpeed = 6;
     public float rotSpeed = 90;
     public float attackDistance;
     public float detectRange = 30;
     public RaycastHit hit;
     
     private Quaternion rot;
     
     private Transform transf;
     
     private CharacterController character;
     
     public float walkSpeed = 3;
     
     public float travelTime = 2;
     public float idleTime = 1.5f;
     public int rndAngle = 45;

     private float timeToNewDir;
     private float turningTime;
     private float turn;
     
     public virtual void  Start (){
         transf = transform;
         character = GetComponent(typeof(CharacterController)) as CharacterController;
         
         target = GameObject.FindWithTag("Parent");
     }
     
     /// <summary>
     /// Pins z to 0 each physics step, so movement never pulls the worm off the 2D plane.
     /// </summary>
     public virtual void  FixedUpdate (){
         var pos = transform.position;
         pos.z = 0;
         transform.position = pos;
     }
     
     // Update is called once per frame
     public virtual void  Update (){
         if (target) {
         var hit = new RaycastHit();
         var direction = target.transform.position - transf.position;
         
         var distance = direction.magnitude;
         
         if (Physics.Raycast(transf.position, direction, out hit)) {
             
         var targetDirection = target.transform.position - transf.position;
         // Height is dropped for facing and walking, but distance above still counts the vertical
         // gap.
         targetDirection.y = 0;
                rot = Quaternion.FromToRotation(Vector3.forward,targetDirection);
                transf.rotation = Quaternion.RotateTowards
                    (transf.rotation,rot,rotSpeed*Time.deltaTime);
                
         if (distance <= detectRange) {
        MoveCharacter(targetDirection, moveSpeed);
		}
	}
         } else {
         	Idle();
         }
     }
     
     public virtual void  Idle (){
     	
		// Each idleTime + travelTime a new ±rndAngle turn is spread over idleTime, then the worm
		// walks; with 45, 1.5 and 2 it turns 30°/s for 1.5 s, then walks 2 s.
		if (Time.time > timeToNewDir) {
			turn = ( Random.value <= 0.5f ) ? -rndAngle : rndAngle;
                turningTime = Time.time + idleTime;
                
                // direction will change every idleTime + travelTime
                timeToNewDir = turningTime + travelTime;
            }
            
            if (Time.time < turningTime) {
                transform.Rotate(0, turn * Time.deltaTime/idleTime, 0);
            }
			else {
                MoveCharacter(transform.forward, walkSpeed);
            }
     }
     
     public virtual void  MoveCharacter ( Vector3 dir  ,   float speed  ){
     	var moveDir = dir.normalized * speed;
     	// Keeps the current vertical speed clamped to [-30, 2] and subtracts gravity; falling at
     	// -40 with gravity 20 and a 0.02 s step gives -30.4.
     	moveDir.y = Mathf.Clamp(character.velocity.y, -30, 2);
     	moveDir.y -= gravity * Time.deltaTime;
         character.Move(moveDir * Time.deltaTime);
     }
}
