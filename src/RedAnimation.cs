using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedAnimation : MonoBehaviour {

	public float walkAnimationSpeedModifier = 1.5f;

	private GameObject apple;

	private bool jumping = false;

	public void Start () {
		//Look for player, define and start Moving animation
		apple = GameObject.FindWithTag("Player");
		apple.GetComponent<Animation>().Stop();
		apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		var moveAnimation = apple.GetComponent<Animation>()["Moving"];
		// Applied once in Start; later modifier changes do not alter the clip speed.
		moveAnimation.speed = moveAnimation.speed * walkAnimationSpeedModifier;
	}
	
	public void Update () {
		//Check setting indicates player is moving
	var controller = GetComponent( typeof(RedController) ) as RedController;
		if(controller.IsMoving()){	
			//If moving, define speed up and slow down animations			
			StartCoroutine(SpeedUp());
				}
				else{
					//Else the player is not moving, define idle animation
					apple.GetComponent<Animation>().CrossFade("RedIdle",0.5f);		
				}
	}

	//If player moving - define how quickly animation speeds up and slows down
	public IEnumerator  SpeedUp (){		
				apple.GetComponent<Animation>().CrossFade("Moving");
				// These steps (0.5, then 1, then 1.5 after half a second each) only change the
				// field, which nothing reads after Start.
				walkAnimationSpeedModifier = 0.5f;
				yield return new WaitForSeconds(0.5f);
				walkAnimationSpeedModifier = 1f;
				yield return new WaitForSeconds(0.5f);
				walkAnimationSpeedModifier = 1.5f;
		}		

}
