/*
 * Animates a red apple tagged "Player" and a stone apple tagged "Player2" from the IsMoving result
 * of a StoneController on this object. Awake caches the red apple so that Start can stop it, loop
 * its clips and scale its "Moving" speed. On each Update, the red and stone flags choose which
 * apples cross-fade between moving and idle clips.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedStoneAnimation : MonoBehaviour
{

	public float walkAnimationSpeedModifier = 1.5f;
	private GameObject apple;
	private GameObject stoneApple;
	public bool red = true;
	public bool stone = false;
	private bool jumping;

    public virtual void Awake()
    {
		apple = GameObject.FindWithTag ("Player");
	}

    public virtual void Start()
    {
		apple.GetComponent<Animation>().Stop ();
		apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		
		apple.GetComponent<Animation>()["Moving"].speed *= walkAnimationSpeedModifier;
	}

    public virtual void Update()
    {
		StoneController controller = (StoneController)GetComponent(typeof(StoneController));
		// Animating red apple
		if (red == true){
			if (controller.IsMoving()){
				StartCoroutine (SpeedUp());
			}
			else{
				apple.GetComponent<Animation>().CrossFade("RedIdle", 0.5f);
			}
		}
		
		// ANIMATE STONE
		
		if (stone == true){
			// The stone apple is looked up by tag on every frame that stone is set, rather than
			// cached like the red apple.
			stoneApple = GameObject.FindWithTag ("Player2");
			stoneApple.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			
			if (controller.IsMoving()){
				stoneApple.GetComponent<Animation>().CrossFade("StoneMoving");
			}
			else{
				stoneApple.GetComponent<Animation>().CrossFade("StoneIdle", 0.5f);
			}
		}
	}

    /// <summary>
    /// Update starts this on every frame that IsMoving is true, so several runs of the 0.5, 1.0,
    /// 1.5 modifier sequence can overlap.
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
