/*
 * Makes this object chase the object tagged Parent on the horizontal plane. It sets its rigidbody
 * velocity toward that object and turns to face it, with its animation looping.
 */
using System;
using UnityEngine;

[Serializable]
public class SkeletonPatrol : MonoBehaviour
{
	private GameObject player;

	private float viewDist;

	private float rotateSpeed;

	private Quaternion enemyRotate;

	private int speed;

	public SkeletonPatrol()
	{
		viewDist = 1000f;
		rotateSpeed = 300f;
		speed = 6;
	}

	public virtual void Awake()
	{
		player = GameObject.FindWithTag("Parent");
	}

	public virtual void Start()
	{
		GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}

	public virtual void Update()
	{
		Vector3 toPlayer = player.transform.position - transform.position;
		toPlayer.y = 0f;
		if (toPlayer.magnitude < viewDist)
		{
			GetComponent<Rigidbody>().velocity = toPlayer.normalized * speed;
		}
		float degrees = Vector3.Angle(toPlayer, transform.forward);
		// Turning stops within 2 degrees. At 300 degrees a second and 60 frames a second, each
		// step is at most 5 degrees.
		if (degrees > 2f)
		{
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, toPlayer);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
		}
	}

	public virtual void Main()
	{
	}
}
