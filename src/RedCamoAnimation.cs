using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedCamoAnimation : MonoBehaviour {

	public float walkAnimationSpeedModifier = 1.5f;

	private GameObject apple;
	private GameObject camoApple;

	public bool red = true;
	public bool camo;

	// Use this for initialization
	public void Start () {
		//Get the apple
		apple = GameObject.FindWithTag("Player");
		apple.GetComponent<Animation>().Stop();
		apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		var moveAnimation = apple.GetComponent<Animation>()["Moving"];
		// Scales once in Start; with the default 1.5 a clip speed of 1 becomes 1.5.
		moveAnimation.speed = moveAnimation.speed * walkAnimationSpeedModifier;
		
	}

	// Update is called once per frame
	public void Update () {

		//Map the current controller script to controller.
		var controller = GetComponent( typeof(CamoController) ) as CamoController;

		//Check the red component is active for this animation
		if (red) {

						//Check the camoController movement state to see if the character is moving
						if (controller.movement.isMoving) {
					
								//If moving, define speed up and slow down animations values
								StartCoroutine (SpeedUp ());
						} else {
					
								//Else the player is not moving, define idle animation
								apple.GetComponent<Animation>().CrossFade ("RedIdle", 0.5f);		
						}
				}

		//Check the camo component is active on this script
		if (camo) {

						//Get the child camo apple
						camoApple = GameObject.FindWithTag ("Player2");
						// The "Player2" object is looked up again every frame that camo is set,
						// and it must exist by then.
						camoApple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			
						//Check the camoController script method "IsMoving" to see if the character is moving
						if (controller.IsMoving()) {
								//If moving, define speed up and slow down animations values
								camoApple.GetComponent<Animation>().CrossFade ("CamoMoving");
			
						} else {

								//Else the player is not moving, define idle animation
								camoApple.GetComponent<Animation>().CrossFade ("CamoIdle");	
			
						}
				}
	}		
	
	//If player moving - define how quickly animation speeds up and slows down
	public IEnumerator  SpeedUp (){		
		apple.GetComponent<Animation>().CrossFade("Moving");
		// Only the field changes; the clip speed set in Start is unaffected.
		walkAnimationSpeedModifier = 0.5f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier = 1f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier = 1.5f;
	}	
	
}
