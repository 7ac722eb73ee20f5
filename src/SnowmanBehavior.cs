/*
 * Plays this object's audio when the object tagged Parent is within 30 units along x, and stops it
 * outside that band.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SnowmanBehavior : MonoBehaviour
{
	private GameObject apple;

	public float distance;

	public bool canPlaySound;

	public SnowmanBehavior()
	{
		canPlaySound = true;
	}

	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
	}

	public virtual void Update()
	{
		StartCoroutine(Snowman());
	}

	public virtual IEnumerator Snowman()
	{
		distance = apple.transform.position.x - transform.position.x;
		if (distance > -30f && distance < 30f)
		{
			// canPlaySound blocks new Play calls for five seconds after one starts, across all the
			// coroutines that Update launches.
			if (canPlaySound)
			{
				GetComponent<AudioSource>().Play();
				canPlaySound = false;
				yield return new WaitForSeconds(5f);
				canPlaySound = true;
			}
		}
		else
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	public virtual void Main()
	{
	}
}
