/*
 * Animates a red apple tagged "Player" and a vampire apple tagged "Player2" from a
 * VampireController on this object. Start stops the red apple, loops its clips and scales its
 * "Moving" speed once. Each Update drives the red apple directly and, while vampire is set, starts
 * VampAnimation. That coroutine picks a flight or idle clip. When bloodGulp is raised, it also
 * plays a blood-collect clip and sets the main camera's YellowCameraScrolling distance to 10 for
 * one second, then back to 25.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedVampireAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	private GameObject apple;
	private GameObject vampireapple;
	public bool red = true;
	public bool vampire = false;
	public bool bloodGulp = false;
	private bool jumping;

    public virtual void Start()
    {
		apple = GameObject.FindWithTag ("Player");
		apple.GetComponent<Animation>().Stop ();
		apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		
		apple.GetComponent<Animation>()["Moving"].speed *= walkAnimationSpeedModifier;
	}

    public virtual void Update()
    {
		VampireController controller = (VampireController)GetComponent(typeof(VampireController));
		// Animating red apple
		if (red == true){
			if (controller.movement.isMoving == true){
				StartCoroutine (SpeedUp());
			}
			else{
				apple.GetComponent<Animation>().CrossFade("RedIdle", 0.5f);
			}
		}
		
		if (vampire == true) StartCoroutine(VampAnimation());
	}

	public virtual IEnumerator VampAnimation()
    {
		VampireController controller = (VampireController)GetComponent(typeof(VampireController));
		vampireapple = GameObject.FindWithTag ("Player2");
		vampireapple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		// These three clips play once and stop, overriding the loop mode just set for every other
		// clip.
		vampireapple.GetComponent<Animation>()["VampireHit"].wrapMode = WrapMode.Once;
		vampireapple.GetComponent<Animation>()["AppleCollect"].wrapMode = WrapMode.Once;
		vampireapple.GetComponent<Animation>()["BloodCollect"].wrapMode = WrapMode.Once;
		if (controller.IsMoving()){
			vampireapple.GetComponent<Animation>().CrossFade("VampireFlight");
		}
		else{
			vampireapple.GetComponent<Animation>().CrossFade("VampireIdle");
		}

			// bloodGulp is cleared only after the one-second wait, so coroutines that Update
			// starts in the meantime also see it set.
			if (bloodGulp == true){
						
				vampireapple.GetComponent<Animation>().Play("BloodCollect");
				
				// Zoom Camera to full size
				Camera.main.GetComponent<YellowCameraScrolling>().distance = 10;
				
				yield return new WaitForSeconds(1);

				Camera.main.GetComponent<YellowCameraScrolling>().distance = 25;
				bloodGulp = false;
			}

	}
	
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
