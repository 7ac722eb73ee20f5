/*
 * When an object tagged Parent enters the trigger, the OnTriggerEnter coroutine lowers buttonTop
 * toward buttonTrigger and plays the click. On the first press it also moves the jumpParent object
 * into place, snaps the apple onto the moving platform and switches from cameraTarget1 to
 * cameraTarget2. Start keeps the platform's controller off until that sequence turns it on.
 * inProgress ignores entries while a press is running, and swap makes the platform sequence happen
 * once, so later presses only move the button and click.
 */
using UnityEngine;
using System.Collections;

public class ButtonTrigger1 : MonoBehaviour {

	public GameObject buttonTop;
	public GameObject buttonTrigger;	
	GameObject apple;
	GameObject platform;	
	GameObject redApple;

	public GameObject cameraTarget1;
	public GameObject cameraTarget2;

	public float fadeTime = 2.0f;
	bool inProgress = false;
	bool swap = false;

	public AudioClip click;
	
	// Use this for initialization
	void Start ()
	{
		redApple = GameObject.FindWithTag("Player");
		apple = GameObject.FindWithTag("Parent");
		platform = GameObject.FindWithTag("movingPlatform");
		cameraTarget1.SetActive (true);
		cameraTarget2.SetActive (false);
		platform.GetComponent<moving_platform_controller>().enabled = false;
	}

	IEnumerator OnTriggerEnter(Collider col)
	{
		if (col.tag == "Parent" && !inProgress) {
			inProgress = true;
			// Move Button Down
			float rate = 1.0f/fadeTime;
			float index = 0.0f;
			// With fadeTime 2 the rate is 0.5 per second, so at 60 frames per second one step of
			// about 0.008 passes 0.005 and this loop usually lasts one frame.
			while (index < 0.005f)
			{
				index += rate*Time.deltaTime;
				buttonTop.transform.position = Vector3.Lerp(buttonTop.transform.position,buttonTrigger.transform.position,index);
				demarcationScript.levelRestart = false;
				yield return null;
			}
			buttonTop.GetComponent<AudioSource>().PlayOneShot(click);
			// Hide Cactus Again
			float rate1 = 1.0f/fadeTime;
			float index1 = 0.0f;
			int waiter = 0;
			while (waiter < 2)
			{
				waiter+=1;
				float cameraTimer1 = 0.0f;
				float cameraTimer2 = 1.0f;
				if (swap == false) {
					index1 = 0.0f;
					//Creation of 2nd Camera
					float rate2 = 4.0f/fadeTime;
					float index2 = 0.0f;
					// index2 grows by 4/fadeTime per second, so the loop lasts fadeTime seconds;
					// Lerp clamps t to 1, so after fadeTime/4 (0.5 s at fadeTime 2) jumpParent
					// sits exactly on the target.
					while (index2 < 4.0f)
					{
						index2 += rate2*Time.deltaTime;
						GameObject.FindWithTag("jumpParent").transform.position = Vector3.Lerp(GameObject.FindWithTag("jumpParent").transform.position,new Vector3(5,22.245f,redApple.transform.position.z),index2);
						GameObject.FindWithTag("jumpParent").transform.localRotation = Quaternion.Lerp(GameObject.FindWithTag("jumpParent").transform.rotation, Quaternion.Euler(0f, 90f, 0f), index2);
						yield return null;
					}					

					float rate3 = 0.02f/fadeTime;
					float index3 = 0.0f;
					while (index3 < 0.02f)
					{
						index3 += rate3*Time.deltaTime;
						// index2 is at least 4 here and Lerp clamps it to 1, so each frame puts
						// the apple exactly on the platform.
						apple.transform.position = Vector3.Lerp(apple.transform.position,platform.transform.position,index2);
						cameraTarget1.transform.position = Vector3.Lerp(cameraTarget1.transform.position,cameraTarget2.transform.position,index2);
						platform.GetComponent<moving_platform_controller>().enabled = true;
						yield return null;
					}
					//Destruction of 1st Camera
					cameraTarget2.SetActive (true);
					cameraTarget1.SetActive (false);
					swap = true;
					float rate4 = 1.0f/fadeTime;
					float index4 = 0.0f;
					while (index4 < 0.005f)
					{
						index4 += rate4*Time.deltaTime;
						platform.transform.position = Vector3.Lerp(platform.transform.position,new Vector3(130.73f,-0.01f,124.06f),index4);
						yield return null;
					}
				}
				yield return null;
			}
			inProgress = false;
		}
		yield return null;
	}
}
