/*
 * Drives a repeating three-snowball sequence. Update starts SnowballShoot whenever no run is
 * active. The coroutine nudges the bottom snowball left and then right, pushes the middle one up
 * and the top one down, and then returns the bottom one to the spawn point. The shooting flag is
 * shared state: Update sets it and the end of the coroutine clears it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SnowPatrol : MonoBehaviour
{
	public GameObject bottomSnowball;

	public GameObject middleSnowball;

	public GameObject topSnowball;

	public Transform target;

	public GameObject snowSpawn;

	private Vector3 leftVelocity;

	private Vector3 rightVelocity;

	private Vector3 speed3;

	private Vector3 speed4;

	private bool shooting;

	public SnowPatrol()
	{
		leftVelocity = new Vector3(-15f, 0f, 0f);
		rightVelocity = new Vector3(25f, 0f, 0f);
		speed3 = new Vector3(0f, 10f, 0f);
		speed4 = Vector3.zero;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// One run of the sequence at a time; the next starts on the frame after it ends.
		if (!shooting)
		{
			shooting = true;
			StartCoroutine("SnowballShoot", 1);
		}
	}

	public virtual IEnumerator SnowballShoot(float delay)
	{
		// MovePosition moves the snowball by one frame's worth only. At deltaTime 0.02 the bottom
		// snowball shifts 0.3 units left, then 0.5 units right.
		bottomSnowball.GetComponent<Rigidbody>().MovePosition(bottomSnowball.GetComponent<Rigidbody>().position + leftVelocity * Time.deltaTime);
		yield return new WaitForSeconds(1f);
		bottomSnowball.GetComponent<Rigidbody>().MovePosition(bottomSnowball.GetComponent<Rigidbody>().position + rightVelocity * Time.deltaTime);
		yield return new WaitForSeconds(1.5f);
		middleSnowball.GetComponent<Rigidbody>().AddForce(Vector3.up * 75f);
		yield return new WaitForSeconds(0.3f);
		topSnowball.GetComponent<Rigidbody>().AddForce(Vector3.down * 100f);
		yield return new WaitForSeconds(0.4f);
		bottomSnowball.transform.position = snowSpawn.transform.position;
		// The snowball stays kinematic for 1.8 seconds so that physics leaves it at the spawn
		// point.
		bottomSnowball.GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds(1.8f);
		bottomSnowball.GetComponent<Rigidbody>().isKinematic = false;
		bottomSnowball.GetComponent<Rigidbody>().Sleep();
		bottomSnowball.GetComponent<Rigidbody>().IsSleeping();
		shooting = false;
		StopCoroutine("SnowballShoot");
	}

	public virtual void Main()
	{
	}
}
