/*
 * A trigger pad: when the object tagged "Parent" enters, it plays a bounce sound and animation and
 * calls SuperJump with jumpHeight. Start chooses which component on that object gets the jump.
 * Outside level index 14 it is RedController, and in level 14 it is DashController_Lightning.
 * Reset makes sure the collider is a trigger.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
public class bouncePad : MonoBehaviour
{

	public float jumpHeight;
	public AudioClip appleBounce;


	// private variables
	private GameObject apple;
	public RedController controller;
	public DashController_Lightning dashController;

	public bouncePad()
	{
		jumpHeight = 5f;

	}

	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");

		// At most one controller is left non-null, so at most one branch in OnTriggerEnter runs.
		if (Application.loadedLevel != 14)
		{
			controller = (RedController)apple.GetComponent(typeof(RedController));
			dashController = null;
		}
		else
		{
			controller = null;
			dashController = (DashController_Lightning)apple.GetComponent(typeof(DashController_Lightning));
		}

	}

	public virtual void OnTriggerEnter(Collider col)
	{

		if (col.gameObject == apple)
		{

			if (controller != null)
			{
				apple.GetComponent<AudioSource>().PlayOneShot(appleBounce);
				GetComponent<Animation>().wrapMode = WrapMode.Once;
				GetComponent<Animation>().Play("BouncePad");
				controller.SuperJump(jumpHeight);
			}


			if (dashController != null)
			{
				apple.GetComponent<AudioSource>().PlayOneShot(appleBounce);
				GetComponent<Animation>().wrapMode = WrapMode.Once;
				// The level-14 pad plays a different clip.
				GetComponent<Animation>().Play("MushroomBounce");
				dashController.SuperJump(jumpHeight);
			}

		}




	}

	public virtual void Reset()
	{
		// make sure there is a collider attached and that it acts as a trigger
		if (GetComponent<Collider>() == null) 
			gameObject.AddComponent(typeof(BoxCollider));
		GetComponent<Collider>().isTrigger = true;
	}

}
