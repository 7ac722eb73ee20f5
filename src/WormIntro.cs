using UnityEngine;
using System.Collections;

public class WormIntro : MonoBehaviour
{
	/// <summary>
	/// Runs as a coroutine: 13 seconds of intro, then 10 seconds of patrol, then the object turns
	/// itself off.
	/// </summary>
	public virtual IEnumerator  Start (){
		((WormPatrol)GetComponent(typeof(WormPatrol))).enabled = false;
		
		//***Play animations for awaking the worm***//
		GetComponent<Animation>()["KingMove"].wrapMode = WrapMode.Loop;
		// "KingMove" is set to loop before Play, so it keeps repeating after the intro animation
		// starts.
		GetComponent<Animation>().Play ();  //***Start off with a show (worm scene) before they begin***//
		
		//***Once it's finished, enable his movement***//
		yield return new WaitForSeconds(13);
		GetComponent<AudioSource>().Play(); //***Plays his Awake SFX***//
		//***Enables his movement***//
		((WormPatrol)GetComponent(typeof(WormPatrol))).enabled = true;
		yield return new WaitForSeconds(10);
		// After 23 seconds in total the worm is deactivated, which also stops its patrol.
		gameObject.SetActive(false);
	}
}
