using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tuning values are serialized for the Inspector; fields marked NonSerialized hold runtime state
/// that is not saved.
/// </summary>
[Serializable]
public class PinkControllerMovement
{
	public float walkSpeed;
	
	// Soldier accelleration in the air
	public float inAirControlAcceleration;
	
	// The gravity for the character
	public float gravity;
	
	public float maxFallSpeed;
	
	public float pinkFallSpeed;
	
	// How fast does the character change speeds?  Higher is faster.
	public float speedSmoothing;
	
	public float rotationSmoothing;
	
	[System.NonSerialized]
	public Vector3 direction;
	
	// The current vertical speed
	[System.NonSerialized]
	public float verticalSpeed;
	
	[System.NonSerialized]
	public float speed;
	
	[System.NonSerialized]
	public bool isMoving;
	
	// The last collision flags returned from controller.Move
	[System.NonSerialized]
	public CollisionFlags collisionFlags;
	
	// We will keep track of the character's current velocity,
	[System.NonSerialized]
	public Vector3 velocity;
	
	[System.NonSerialized]
	public Vector3 inAirVelocity;
	
	[System.NonSerialized]
	public float hangTime;
	
	public PinkControllerMovement()
	{
		walkSpeed = 15f;
		inAirControlAcceleration = 1f;
		gravity = 60f;
		maxFallSpeed = 20f;
		pinkFallSpeed = 5f;
		speedSmoothing = 5f;
		direction = Vector3.zero;
		inAirVelocity = Vector3.zero;
	}
}


/// <summary>
/// Jump settings use the same split: height values are editable, timing and state fields are
/// runtime only.
/// </summary>
[Serializable]
public class PinkControllerJumping
{
	public bool enabled;
	
	// How high do we jump when pressing jump and letting go immediately
	public float height;
	
	public float doubleJumpHeight;
	
	// The time before you can make another jump.
	[System.NonSerialized]
	public float repeatTime;
	
	// The timeout between automatic repeat jumps.
	[System.NonSerialized]
	public float timeout;
	
	// Are we jumping?  (Initiated with jump button and not grounded yet)
	[System.NonSerialized]
	public bool jumping;
	
	[System.NonSerialized]
	public bool doubleJumping;
	
	[System.NonSerialized]
	public bool canDoubleJump;
	
	[System.NonSerialized]
	public bool reachedApex;
	
	// Last time the jump button was clicked down
	[System.NonSerialized]
	public float lastButtonTime;
	
	// Last time we performed a jump
	[System.NonSerialized]
	public float lastTime;
	
	// the height we jumped from (Used to determine for how long to apply extra jump power after jumping.)
	[System.NonSerialized]
	public float lastStartHeight;
	
	public PinkControllerJumping()
	{
		enabled = true;
		height = 5f;
		doubleJumpHeight = 5f;
		repeatTime = 0.15f;
		timeout = 0.01f;
		// Negative start times place the last press and last jump before the game began.
		lastButtonTime = -10;
		lastTime = -1;
	}
}
