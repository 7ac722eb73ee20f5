/*
 * Animates a red apple tagged "Player" and a pink apple tagged "Player2" from the movement state
 * of a PinkController on this object. Awake stops the red apple, loops its clips and scales its
 * "Moving" speed once. On each Update, the red and pink flags pick which apples cross-fade between
 * their moving and idle clips.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedPinkAnimation : MonoBehaviour
{

	public float walkAnimationSpeedModifier = 1.5f;
	private GameObject apple;
	private GameObject pinkApple;
	public bool red = true;
	public bool pink = false;


    public virtual void Awake()
    {
		apple = GameObject.FindWithTag ("Player");
		apple.GetComponent<Animation>().Stop ();
		apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		
		// With the default 1.5, a "Moving" speed of 1 becomes 1.5.
		apple.GetComponent<Animation>()["Moving"].speed *= walkAnimationSpeedModifier;
	}


    public virtual void Update()
    {
		PinkController controller = (PinkController)GetComponent(typeof(PinkController));
		
		// ANIMATE RED APPLE
		
		if (red == true){
		    if (controller.movement.isMoving == true){
		        StartCoroutine (SpeedUp());
		    }
		    else{
		        apple.GetComponent<Animation>().CrossFade("RedIdle", 0.5f);
		    }
		}

		
		// ANIMATE PINK APPLE
		
		if (pink == true){
			pinkApple = GameObject.FindWithTag ("Player2");
			pinkApple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			
			if (controller.IsMoving()){
				pinkApple.GetComponent<Animation>().CrossFade("PinkMoving");
			}
			else{
				pinkApple.GetComponent<Animation>().CrossFade("PinkIdle", 5);
			}
		}
		
	}

    /// <summary>
    /// Cross-fades to "Moving", then steps the modifier through 0.5, 1.0 and 1.5 at half-second
    /// intervals.
    /// </summary>
    public virtual IEnumerator SpeedUp()
    {
		apple.GetComponent<Animation>().CrossFade("Moving");
		walkAnimationSpeedModifier = 0.5f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier = 1.0f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier = 1.5f;
	}
}
