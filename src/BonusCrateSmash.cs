/*
 * Tracks a smash count out of 25 on a crate. Start flags the StoneController on the same object
 * and hides the jump pad. Each frame, Update starts DisplayCounter, which shows the count as
 * "n/25" on a UILabel for one second, then clears it and drops canDisplay. Once counter equals 25
 * and canSpawnJumpPad holds, SpawnJumpPad shows the jump pad after one second. Nothing in this
 * class increases counter or sets canDisplay back to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BonusCrateSmash : MonoBehaviour {
	/// <summary>
	/// Hidden in Start and shown by SpawnJumpPad once the count reaches 25.
	/// </summary>
	public GameObject jumpPad;
	/// <summary>
	/// Smashes so far. DisplayCounter handles 0 to 25; for any other value it leaves the label and
	/// canDisplay unchanged.
	/// </summary>
	public int counter;
	public AudioClip audioDing;
	public bool canPlaySound = true;
	public GameObject counterText;
	public bool canDisplay = true;
	public Camera cam1;
	public Camera cam2;
	/// <summary>
	/// Gates SpawnJumpPad; this class only reads it.
	/// </summary>
	public bool canSpawnJumpPad = true;
	public UILabel counterTextVar;
	/// <summary>
	/// The GetComponent result is cast and used at once, so Start throws if this object has no
	/// StoneController.
	/// </summary>
	public virtual void Start() {
		((StoneController)GetComponent(typeof(StoneController))).bonusCrateSmash = true;
		jumpPad.SetActive(false);
		// counterText must carry a UILabel. It is read once here and reused by every
		// DisplayCounter run.
		counterTextVar = (UILabel)counterText.GetComponent(typeof(UILabel));
	}
	/// <summary>
	/// A new DisplayCounter coroutine starts every frame. While canDisplay is true, each one sets
	/// the text and waits its own second. The first to finish clears the label and drops
	/// canDisplay, and the rest only clear it again.
	/// </summary>
	public virtual void Update() {
		StartCoroutine(DisplayCounter());
		// While both tests hold, one SpawnJumpPad is started per frame, and each activates the
		// same pad after 1 s.
		if(counter == 25 && canSpawnJumpPad) StartCoroutine(SpawnJumpPad());
	}
	public virtual IEnumerator SpawnJumpPad() {
		yield return new WaitForSeconds(1);
		jumpPad.SetActive(true);
	}
	public virtual IEnumerator DisplayCounter() {
		// Once any run sets canDisplay to false, later runs do nothing until it is true again.
		if(canDisplay) {
			// A count of 0 clears the label and drops canDisplay at once, with no wait.
			if(counter == 0) {
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 1) {
				// Example: with counter 1, the label shows "1/25" for one second and is then
				// cleared. Every branch up to 25 follows this pattern with its own number.
				counterTextVar.text = "1/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 2) {
				counterTextVar.text = "2/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 3) {
				counterTextVar.text = "3/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 4) {
				counterTextVar.text = "4/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 5) {
				counterTextVar.text = "5/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 6) {
				counterTextVar.text = "6/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 7) {
				counterTextVar.text = "7/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 8) {
				counterTextVar.text = "8/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 9) {
				counterTextVar.text = "9/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 10) {
				counterTextVar.text = "10/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 11) {
				counterTextVar.text = "11/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 12) {
				counterTextVar.text = "12/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 13) {
				counterTextVar.text = "13/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 14) {
				counterTextVar.text = "14/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 15) {
				counterTextVar.text = "15/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 16) {
				counterTextVar.text = "16/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 17) {
				counterTextVar.text = "17/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 18) {
				counterTextVar.text = "18/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 19) {
				counterTextVar.text = "19/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 20) {
				counterTextVar.text = "20/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 21) {
				counterTextVar.text = "21/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 22) {
				counterTextVar.text = "22/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 23) {
				counterTextVar.text = "23/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 24) {
				counterTextVar.text = "24/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
			else if(counter == 25) {
				// At 25 the label shows "25/25" for one second, the same delay after which
				// SpawnJumpPad shows the jump pad.
				counterTextVar.text = "25/25";
				yield return new WaitForSeconds(1);
				counterTextVar.text = string.Empty;
				canDisplay = false;
			}
		}
	}
	public virtual void Main() {
	}
}
