/*
 * Makes the camera chase a target: each LateUpdate eases it toward the point GetGoalPosition
 * builds from the target's position, CameraTargetAttributes and velocity, kept inside the level
 * bounds read once in Awake. Trigger scripts zoom by changing distance.
 */
using UnityEngine;

public class YellowCameraScrolling : MonoBehaviour
{
	private Transform target;
	//***Distance to camera***//
	public float distance = 20.0f;
	//***Springiness of camera***//
	public float springiness = 4f;
	//***The goal was to have the camera stay within the bounds of the level***///
	//***The camera should not play directly behind the player. It should follow the players path***//
	private LevelAttributes levelAttributes;
	private Rect levelBounds;
	//***Lock on to enemies for the player to face when attacking***//
	private bool targetLock = false;
	/// <summary>
	/// The replaced target's own interpolation, put back on its rigidbody when SetTarget swaps
	/// targets.
	/// </summary>
	private RigidbodyInterpolation savedInterpolationSetting = RigidbodyInterpolation.None;
	
	
	private GameObject red;
	
	public virtual void Awake ()
	{
		levelAttributes = LevelAttributes.GetInstance();
		levelBounds = levelAttributes.bounds;
		
		red = GameObject.FindWithTag("Player");
	}
	
	public virtual void SetTarget (Transform newTarget, bool snap)
	{
		//***What we are doing here is to interpolate (if it is a rigidbody) when it is changing targets***//
		
		if (target) {
			Rigidbody targetRigidbody = (Rigidbody) target.GetComponent(typeof(Rigidbody));
			
			if (targetRigidbody)
				targetRigidbody.interpolation = this.savedInterpolationSetting;
		}
		
		target = newTarget;
		
		if (target) {
			Rigidbody targetRigidbody = (Rigidbody) target.GetComponent(typeof(Rigidbody));
			
			if (targetRigidbody) {
				savedInterpolationSetting = targetRigidbody.interpolation;
				targetRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			}
		}
		
		// With snap the camera jumps to the goal at once instead of easing there.
		if (snap)
			transform.position = GetGoalPosition();
	}
	
	public virtual void SetTarget (Transform newTarget)
	{
		SetTarget(newTarget, false);
	}
	
	public virtual Transform GetTarget ()
	{
		return target;
	}
	
	public virtual void LateUpdate ()
	{
		// Lerp covers a share of the gap each frame: springiness 4 at 0.02 s per frame moves 8% of
		// the way, so a moving goal is trailed, not reached.
		Vector3 goal;
		goal = GetGoalPosition();
		//***How we are persueing the target goal***//
		transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime * springiness);
	}
	
	public virtual Vector3 GetGoalPosition ()
	{
		Vector3 goal;
		if (!target) {
			goal = transform.position;
		} else {
			float heightOffset = 0;
			float distanceModifier = 1.0f;
			float velocityLookAhead = 0;
			Vector2 maxLookAhead = new Vector2(0, 0);
			
			CameraTargetAttributes targetAttributes = (CameraTargetAttributes) target.GetComponent(typeof(CameraTargetAttributes));
			
			if (targetAttributes) {
				heightOffset = targetAttributes.heightOffset;
				distanceModifier = targetAttributes.distanceModifier;
				velocityLookAhead = targetAttributes.velocityLookAhead;
				maxLookAhead = targetAttributes.maxLookAhead;
			}
			
			goal = target.position + new Vector3(0, heightOffset, -distance * distanceModifier);
			
			Vector3 velocity = Vector3.zero;
			
			Rigidbody rb = (Rigidbody) target.GetComponent(typeof(Rigidbody));
			
			if (rb)
				velocity = rb.velocity;
			
			PlatformerController playerController =  (PlatformerController) target.GetComponent(typeof(PlatformerController));
			
			
			// A PlatformerController's velocity wins over the rigidbody's when the target has
			// both.
			if (playerController)
				velocity = playerController.GetVelocity();
			
			// Velocity (10,0,0), velocityLookAhead 0.5 and maxLookAhead (3,2) give (5,0,0),
			// clamped to (3,0,0); z is zeroed so the lead never changes the distance.
			Vector3 targetAheadMove = velocity * velocityLookAhead;
			
			targetAheadMove.x = Mathf.Clamp(targetAheadMove.x, -maxLookAhead.x, maxLookAhead.x);
			targetAheadMove.y = Mathf.Clamp(targetAheadMove.y, -maxLookAhead.y, maxLookAhead.y);
			targetAheadMove.z = 0;			
			
			goal += targetAheadMove;
			
			Vector3 correction = Vector3.zero;
			
			Vector3 oldPos = transform.position;
			// The camera sits at the goal only so the viewport corners can be measured at the
			// target's depth; oldPos is restored afterward.
			transform.position = goal;
			
			Vector3 viewportPoint = GetComponent<Camera>().WorldToViewportPoint(target.position);
			Vector3 upperRightInWorld = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1.0f, 1.0f, viewportPoint.z));
			
			//***Level bounds***//
			correction.x = Mathf.Min(levelBounds.xMax - upperRightInWorld.x, 0f);
			// Only overshoot counts: xMax 100 with the corner at 104 gives correction.x -4, and
			// inside the bounds it is 0.
			correction.y = Mathf.Min(levelBounds.yMax - upperRightInWorld.y, 0f);
			
			goal += correction;
			
			transform.position = goal;
			
			Vector3 lowerLeftInWorld = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.0f, 0.0f, viewportPoint.z));
			
			correction.x = Mathf.Max(levelBounds.xMin - lowerLeftInWorld.x, 0f);
			// This check runs after the upper-right shift, so in a view wider than the level the
			// minimum edge wins.
			correction.y = Mathf.Max(levelBounds.yMin - lowerLeftInWorld.y, 0f);
			
			goal += correction;
			
			transform.position = oldPos;
		}
		return goal;
	}
}
