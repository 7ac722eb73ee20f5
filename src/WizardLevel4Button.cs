/*
 * Dismisses wizardUI on click, restoring normal time and the RedIdle and WizardIdle animation
 * speeds. The objects tagged Player and Parent are looked up once in Start.
 */
using UnityEngine;

public class WizardLevel4Button : MonoBehaviour {

	public GameObject wizardUI;
	GameObject redapple;
	GameObject apple;

	public GameObject wizardLabel1;
	public GameObject wizardLabel2;
	public GameObject wizardLabel5;
	public GameObject wizardApple;

	// Use this for initialization
	void Start () {
		apple = GameObject.FindWithTag ("Parent");
		redapple = GameObject.FindWithTag ("Player");
	}
	


	void OnClick () {
		// The three label checks are independent, so if several labels are active each block runs
		// in turn.
		if (wizardLabel1.activeSelf == true)
		{
			Time.timeScale = 1;
			redapple.GetComponent<Animation>()["RedIdle"].speed = 1;
			wizardApple.GetComponent<Animation>()["WizardIdle"].speed = 1;
			NGUITools.SetActive (wizardUI, false);
		}

		// Only this label also sends CanSpawnAcornJump to the Parent-tagged object before hiding
		// the UI.
		if (wizardLabel2.activeSelf == true)
		{
			Time.timeScale = 1;
			redapple.GetComponent<Animation>()["RedIdle"].speed = 1;
			wizardApple.GetComponent<Animation>()["WizardIdle"].speed = 1;
			// With no receiver, SendMessage logs an error and the click goes on.
			apple.SendMessage("CanSpawnAcornJump");
			NGUITools.SetActive (wizardUI, false);
		}

		if (wizardLabel5.activeSelf == true)
		{
			Time.timeScale = 1;
			redapple.GetComponent<Animation>()["RedIdle"].speed = 1;
			wizardApple.GetComponent<Animation>()["WizardIdle"].speed = 1;
			NGUITools.SetActive (wizardUI, false);
		}
	}
}
