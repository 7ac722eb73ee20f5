/*
 * The first time the controller hits jumpPad while the "Level4Unlocked" key is absent, time slows
 * to a scale of 0.0001 and jumpUI shows; this happens at most once.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpPadUI : MonoBehaviour
{
	public GameObject jumpUI;

	public GameObject jumpPad;

	public bool canHit;

	public JumpPadUI()
	{
		canHit = true;
	}

	public void Awake()
	{
		jumpUI.SetActive(false);
	}

	public void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (!PlayerPrefs.HasKey("Level4Unlocked"))
		{
			if (hit.gameObject == jumpPad && canHit)
			{
				Time.timeScale = 0.0001f;
				jumpUI.SetActive(true);
				canHit = false;
			}
		}
	}

	public void Main()
	{
	}
}
