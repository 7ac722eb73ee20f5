/*
 * Plays this object's sound while the Parent-tagged object is less than 30 units away along x and
 * stops it otherwise, e.g. a gap of 29.9 plays and a gap of exactly 30 stops.
 */
using System;
using UnityEngine;

[Serializable]
public class LightningHorizontal : MonoBehaviour
{
	private GameObject apple;
	
	public float distance;
	
	
	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void Update()
	{
		distance = apple.transform.position.x - transform.position.x;
		if (!(distance <= -30) && !(distance >= 30))
		{
			if (!this.GetComponent<AudioSource>().isPlaying)
			{
				this.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			this.GetComponent<AudioSource>().Stop();
		}
	}
}
