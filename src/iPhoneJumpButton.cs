/*
 * Loads the level named "FirstLevel" when a touch begins inside this GUITexture.
 */
using UnityEngine;

[System.Serializable]
public class iPhoneJumpButton : MonoBehaviour
{

	public int recoveryTime;
	private int delay;

	public iPhoneJumpButton()
	{
		recoveryTime = 10;

	}

	public virtual void Update()
	{
		// Count down to prevent jump being triggered too quickly
		if (delay > 0)
			delay--;
		if (delay == 0)
		{
			// Works only with a single touch; two or more touches at the same time are ignored.
			if (Input.touchCount == 1)
			{
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Began 
				    && GetComponent<GUITexture>().HitTest(touch.position))
				{
					Application.LoadLevel("FirstLevel");
				}
			}
		}
	}

}
