/*
 * At Start, caches the Player, Parent and forceField objects, turns cameraTarget1 on and turns
 * cameraTarget2 off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ButtonTrigger : MonoBehaviour {
	public GameObject buttonTop;
	public GameObject buttonTrigger;
	private GameObject apple;
	private GameObject forceField;
	public GameObject cameraTarget1;
	public GameObject cameraTarget2;
	public AudioClip click;
	public AudioClip jingle;
	private GameObject redApple;
	public virtual void Start() {
		redApple = GameObject.FindWithTag("Player");
		apple = GameObject.FindWithTag("Parent");
		forceField = GameObject.FindWithTag("forceField");
		cameraTarget1.SetActive(true);
		cameraTarget2.SetActive(false);
	}
	/// <summary>
	/// yield break ends the coroutine on its first step, so entering the trigger changes nothing.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider col) {
		yield break;
	}
	public virtual void Main() {
	}
}
