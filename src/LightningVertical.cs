/*
 * Plays this object's sound while the Parent-tagged object is less than 20 units away along y and
 * stops it otherwise, e.g. a gap of 19.9 plays and a gap of exactly 20 stops.
 */
using System;
using UnityEngine;

[Serializable]
public class LightningVertical : MonoBehaviour
{
	private GameObject apple;
	
	public float distance;
	
	
	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void Update()
	{
		distance = apple.transform.position.y - transform.position.y;
		if (!(distance <= -20) && !(distance >= 20))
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
