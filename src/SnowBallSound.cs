/*
 * Plays this object's audio while the object tagged Parent is near and stops it otherwise.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SnowBallSound : MonoBehaviour
{
	private GameObject apple;

	private float distance;

	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
	}

	public virtual void Update()
	{
		if (gameObject != null)
		{
			// This is a signed x offset, so any value under 50, every negative one included,
			// counts as near.
			distance = apple.transform.position.x - transform.position.x;
			if (distance < 50f)
			{
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
			}
			else
			{
				GetComponent<AudioSource>().Stop();
			}
		}
	}

	public virtual void Main()
	{
	}
}
