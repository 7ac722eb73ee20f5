/*
 * Makes an object bob smoothly between two points set around its position at Start: 0.1 up and
 * down when vertical, or 4 left and right otherwise, with z held at 0.
 */
using System;
using UnityEngine;

[Serializable]
public class IceShake : MonoBehaviour
{
	public Vector3 targetA;

	public Vector3 targetB;

	public float platformMoveSpeed;

	public bool isVertical;

	public float platPos;

	public IceShake()
	{
		platformMoveSpeed = 0.1f;
		isVertical = true;
	}

	public void Start()
	{
		gameObject.layer = 16;
		platformMoveSpeed += UnityEngine.Random.Range(0.01f, 0.2f);
		targetA = transform.position;
		targetB = transform.position;
		if (isVertical)
		{
			targetA.y = transform.position.y + 0.1f;
			targetB.y = transform.position.y - 0.1f;
		}
		else
		{
			targetA.x = transform.position.x + 4f;
			targetB.x = transform.position.x - 4f;
		}
	}

	public void FixedUpdate()
	{
		// This is a cosine eased into the range 0 to 1 at platformMoveSpeed cycles a second; 1
		// puts the object on targetA, 0 on targetB and 0.5 midway.
		platPos = Mathf.Cos(Time.time * platformMoveSpeed * 2f * Mathf.PI) * 0.5f + 0.5f;
		transform.position = targetA * platPos + targetB * (1f - platPos);
		Vector3 position = transform.position;
		position.z = 0f;
		transform.position = position;
	}

	public void Main()
	{
	}
}
