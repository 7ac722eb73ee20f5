/*
 * Opens a cage once both boxes have been pushed into this trigger. Each box latches its own flag,
 * and Update then starts SpawnCage once. The coroutine cuts to a second camera, plays an
 * explosion, replaces both boxes with explosion effects and reveals the hidden Key-tagged object.
 * It then returns to the first camera and disables this component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NumberedBoxTrigger : MonoBehaviour
{
	/// <summary>
	/// Must hold at least two elements; only the first two are checked.
	/// </summary>
	public GameObject[] boxes;
	
	private bool inPos1;
	
	private bool inPos2;
	
	public GameObject explosion;
	
	private GameObject key;
	
	public AudioClip explosionSound;
	
	public Camera cam2;
	
	public Camera cam1;
	
	public bool canPlaySound;
	
	private bool spawning;
	
	public NumberedBoxTrigger()
	{
		canPlaySound = true;
	}
	
	public virtual void Awake()
	{
		cam2.enabled = false;
		cam1.enabled = true;
		key = GameObject.FindWithTag("Key");
		key.SetActive(false);
	}
	
	public virtual void Update()
	{
		// Once both flags are set SpawnCage starts once; spawning keeps the later frames from
		// starting another.
		if (inPos1 && inPos2 && !spawning)
		{
			spawning = true;
			StartCoroutine(SpawnCage());
		}
	}
	
	public virtual void OnTriggerStay( Collider other )
	{
		// The flags are never cleared, so a box that later leaves still counts as placed.
		if (other.gameObject == boxes[0])
		{
			MonoBehaviour.print("box in place");
			inPos1 = true;
		}
		if (other.gameObject == boxes[1])
		{
			MonoBehaviour.print("box 2 in place");
			inPos2 = true;
		}
	}
	
	public virtual System.Collections.IEnumerator SpawnCage()
	{
		cam1.enabled = false;
		cam2.enabled = true;
		yield return new WaitForSeconds(1f);
		if (!this.GetComponent<AudioSource>().isPlaying && canPlaySound)
		{
			this.GetComponent<AudioSource>().clip = explosionSound;
			this.GetComponent<AudioSource>().Play();
			canPlaySound = false;
		}
		// If either box is already gone, the sequence stops here.
		if (boxes[0] != null && boxes[1] != null)
		{
			Instantiate(explosion, boxes[0].transform.position, Quaternion.identity);
			Instantiate(explosion, boxes[1].transform.position, Quaternion.identity);
			yield return new WaitForSeconds(0.0001f);
			Destroy(boxes[0]);
			Destroy(boxes[1]);
			yield return new WaitForSeconds(0.5f);
			key.SetActive(true);
			yield return new WaitForSeconds(1f);
			cam2.enabled = false;
			cam1.enabled = true;
			// Disabling the component stops Update from running again.
			this.enabled = false;
		}
	}
}
