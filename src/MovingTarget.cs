/*
 * Sweeps the object smoothly between points 8 units above and below its start, or 4 units left and
 * right when not vertical, at a randomised speed with z held at 0.
 */
using System;
using UnityEngine;

[Serializable]
public class MovingTarget : MonoBehaviour
{
	public Vector3 targetA;
	
	public Vector3 targetB;
	
	public float platformMoveSpeed;
	
	public bool isVertical;
	
	public float platPos;
	
	public MovingTarget()
	{
		platformMoveSpeed = 0.1f;
		isVertical = true;
	}
	
	public virtual void Start()
	{
		gameObject.layer = 16;
		platformMoveSpeed = platformMoveSpeed + UnityEngine.Random.Range(0.01f, 0.2f);
		targetA = transform.position;
		targetB = transform.position;
		if (isVertical)
		{
			targetA.y = transform.position.y + 8;
			targetB.y = transform.position.y - 8;
		}
		else
		{
			targetA.x = transform.position.x + 4;
			targetB.x = transform.position.x - 4;
		}
	}
	
	public virtual void FixedUpdate()
	{
		// platPos runs from 1 to 0 and back every 1/platformMoveSpeed seconds, e.g. a speed of 0.2
		// gives a 5 s cycle; at time 0 it is 1, which puts the object on targetA.
		platPos = Mathf.Cos(Time.time * platformMoveSpeed * 2 * Mathf.PI) * 0.5f + 0.5f;
		transform.position = targetA * platPos + targetB * (1 - platPos);
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
	}
}
