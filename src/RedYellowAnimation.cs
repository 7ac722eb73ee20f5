/*
 * Picks walk or idle clips each frame from this object's PlatformerController, for the
 * Player-tagged model and, when yellow is set, the Player2-tagged one. Awake makes the Player
 * clips loop and scales the Moving clip speed by walkAnimationSpeedModifier, once.
 */
using UnityEngine;
using System.Collections;

public class RedYellowAnimation : MonoBehaviour {

	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	private GameObject yellowApple;
	
	public bool red = true;
	public bool yellow;
	
	public virtual void  Awake (){
		apple = GameObject.FindWithTag("Player");
		apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		var moveAnimation = apple.GetComponent<Animation>()["Moving"];
		moveAnimation.speed = moveAnimation.speed * walkAnimationSpeedModifier;
		
	}
	
	public virtual void  Update (){
	if (enabled) {
	
	PlatformerController controller = (PlatformerController)this.GetComponent(typeof(PlatformerController));
	
	if (red) {
		if ( controller.movement.isMoving ) {
		// Runs on every frame of movement, so several SpeedUp coroutines can overlap, each
		// stepping the modifier through 0.5, 1.0, then 1.5 over a second.
		StartCoroutine(SpeedUp());
		}
		else {
			apple.GetComponent<Animation>().CrossFade("RedIdle", 0.5f);
		 }
	 }
	
		if (yellow) {
		// Player2 is looked up and set to loop again on each frame while yellow is set.
		yellowApple = GameObject.FindWithTag("Player2");
		yellowApple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			if (controller.IsMoving()) {
			yellowApple.GetComponent<Animation>().CrossFade("YellowMoving");
			yellowApple.GetComponent<Animation>()["YellowMoving"].speed = 5;
			}
			else {
				IdleYellow();
			}
		}
	}
	}
	
	public virtual IEnumerator SpeedUp () {
	
		apple.GetComponent<Animation>().CrossFade("Moving");
		walkAnimationSpeedModifier = 0.5f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier = 1.0f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier = 1.5f;
	}
	
	public virtual void IdleYellow () {
	yellowApple.GetComponent<Animation>().CrossFade("YellowIdle1", 5);
	yellowApple.GetComponent<Animation>().CrossFade("YellowIdle", 5);
	}
}
