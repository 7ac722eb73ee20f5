/*
 * Groups a character's movement and jumping settings and runtime state into two plain classes that
 * Unity's serializer can store as nested fields. Plain public fields are saved and editable.
 * NonSerialized fields are not saved, so they start from the constructor values or their type
 * defaults whenever an instance is built.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class KnightControllerMovement
{
	public float walkSpeed;

	public float inAirControlAcceleration;

	public float gravity;

	public float maxFallSpeed;

	public float speedSmoothing;

	public float rotationSmoothing;

	[NonSerialized]
	public Vector3 direction;

	[NonSerialized]
	public float verticalSpeed;

	[NonSerialized]
	public float speed;

	[NonSerialized]
	public bool isMoving;

	[NonSerialized]
	public CollisionFlags collisionFlags;

	[NonSerialized]
	public Vector3 velocity;

	[NonSerialized]
	public Vector3 inAirVelocity;

	[NonSerialized]
	public float hangTime;

	/// <summary>
	/// These defaults apply to new instances. When Unity loads saved data, the stored values
	/// replace them for the serialized fields.
	/// </summary>
	public KnightControllerMovement()
	{
		walkSpeed = 15f;
		inAirControlAcceleration = 1f;
		gravity = 60f;
		maxFallSpeed = 20f;
		speedSmoothing = 5f;
		rotationSmoothing = 10f;
		direction = Vector3.zero;
		inAirVelocity = Vector3.zero;
	}
}

[Serializable]
public class KnightControllerJumping
{
	public bool enabled;

	public float height;

	public float doubleJumpHeight;

	public float airSmashForce;

	[NonSerialized]
	public float repeatTime;

	[NonSerialized]
	public float timeout;

	[NonSerialized]
	public bool jumping;

	[NonSerialized]
	public bool doubleJumping;

	[NonSerialized]
	public bool canDoubleJump;

	[NonSerialized]
	public bool airSmashing;

	[NonSerialized]
	public bool canAirSmash;

	[NonSerialized]
	public bool reachedApex;

	[NonSerialized]
	public float lastButtonTime;

	[NonSerialized]
	public float lastTime;

	[NonSerialized]
	public float lastStartHeight;

	public KnightControllerJumping()
	{
		enabled = true;
		height = 5f;
		doubleJumpHeight = 3f;
		airSmashForce = 10f;
		repeatTime = 0.05f;
		timeout = 0.15f;
		// Both last-time fields start negative, so they lie before time zero.
		lastButtonTime = -10f;
		lastTime = -1f;
	}
}
