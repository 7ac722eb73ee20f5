using UnityEngine;
using System.Collections;

/// <summary>
/// Floor button for the "Parent"-tagged player. It moves "jumpParent" into place, pulls Parent and
/// the first camera target onto it, then deactivates the first camera target.
/// </summary>
public class ButtonTrigger2 : MonoBehaviour {
	public GameObject buttonTop;
	public GameObject buttonTrigger;	
	GameObject apple;
	GameObject platform;	
	GameObject redApple;

	public GameObject cameraTarget1;
	public GameObject cameraTarget2;
	
	public AudioClip click;
	
	// Use this for initialization
	void Start ()
	{
		redApple = GameObject.FindWithTag("Player");
		apple = GameObject.FindWithTag("Parent");
		platform = GameObject.FindWithTag("jumpParent");
		cameraTarget1.SetActive (true);
		cameraTarget2.SetActive (false);
		// FindWithTag returns only active objects, so jumpParent must be active when Start runs; a
		// press shows it again before looking it up by tag.
		platform.SetActive (false);
	}

	IEnumerator OnTriggerEnter(Collider col)
	{
		// Each entry of Parent presses the button once, unless levelRestart is set.
		if (col.tag == "Parent" && demarcationScript.levelRestart == false)
		{
			// Move Button Down
			float rate = 1.0f/2.0f;
			float index = 0.0f;
			// The rate is 0.5, so 0.005 is passed after 0.01 s of frame time.
			while (index < 0.005f)
			{
				index += rate*Time.deltaTime;
				buttonTop.transform.position = Vector3.Lerp(buttonTop.transform.position,buttonTrigger.transform.position,index);
				demarcationScript.levelRestart = false;
				yield return null;
			}			
			buttonTop.GetComponent<AudioSource>().PlayOneShot(click);
			// Hide Cactus Again
			float rate1 = 1.0f/2.0f;
			float index1 = 0.0f;
			int waiter = 0;
			while (waiter < 2)
			{
				waiter+=1;
				// Only the first pass moves the platform and pulls the apple onto it.
				if (col.tag == "Parent" && waiter == 1) {
					index1 = 0.0f;
					//Creation of 2nd Camera
					platform.SetActive (true);
					float rate2 = 4.0f/2.0f;
					float index2 = 0.0f;
					// rate2 is 2, so index2 reaches 4 in 2 s. Lerp clamps t, so the target is
					// reached after 0.5 s.
					while (index2 < 4.0f)
					{
						index2 += rate2*Time.deltaTime;
						GameObject.FindWithTag("jumpParent").transform.position = Vector3.Lerp(GameObject.FindWithTag("jumpParent").transform.position,new Vector3(5,22.245f,redApple.transform.position.z),index2);
						GameObject.FindWithTag("jumpParent").transform.localRotation = Quaternion.Lerp(GameObject.FindWithTag("jumpParent").transform.rotation, Quaternion.Euler(0f, 90f, 0f), index2);
						yield return null;
					}
					//Destruction of Old Camera
					float rate3 = 1.0f/2.0f;
					float index3 = 0.0f;
					while (index3 < 0.005f)
					{
						index3 += rate3*Time.deltaTime;
						// index2 is 4 or more here, so each Lerp lands exactly on its target.
						apple.transform.position = Vector3.Lerp(apple.transform.position,platform.transform.position,index2);
						cameraTarget1.transform.position = Vector3.Lerp(cameraTarget1.transform.position,cameraTarget2.transform.position,index2);
						yield return null;
					}
					//Destruction of 1st Camera
					cameraTarget1.gameObject.SetActive (false);
				}
				yield return null;
			}
		}
	}
}
