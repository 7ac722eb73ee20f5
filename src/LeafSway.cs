/*
 * Loops a leaf animation, halts it while the object tagged Parent is inside this trigger, and
 * plays it again once that object leaves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LeafSway : MonoBehaviour
{
	private GameObject apple;
	
	public GameObject leaf;
	
	
	public virtual void Start()
	{
		// Looping is set here so each Play from the exit handler keeps repeating.
		leaf.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual System.Collections.IEnumerator OnTriggerEnter( Collider other )
	{
		if ( other.gameObject == apple)
		{
		leaf.GetComponent<Animation>().Rewind();
		yield return new WaitForSeconds(0.0001f);
		leaf.GetComponent<Animation>().Stop();
		}
	}
	
	public virtual void OnTriggerExit( Collider other )
	{
		if ( other.gameObject == apple)
		leaf.GetComponent<Animation>().Play();
	}
}
