/*
 * Bounces anything carrying a RedController that enters this trigger: a bounce clip plays through
 * the Parent-tagged object's AudioSource, the mushroom animates once, and the controller's
 * SuperJump gets jumpHeight.
 */
using System;
using UnityEngine;

[Serializable]
public class MushroomBounce : MonoBehaviour
{
	public float jumpHeight;
	
	public AudioClip appleBounce;
	
	private GameObject apple;
	
	public MushroomBounce()
	{
		jumpHeight = 5f;
	}
	
	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void OnTriggerEnter( Collider col )
	{
		var controller = (RedController) col.GetComponent(typeof(RedController));
		if (controller != null)
		{
			apple.GetComponent<AudioSource>().PlayOneShot(appleBounce);
			this.GetComponent<Animation>().wrapMode = WrapMode.Once;
			this.GetComponent<Animation>().Play("MushroomBounce");
			controller.SuperJump(jumpHeight);
		}
	}
}
