/*
 * Drives a side-on CharacterController character that switches from a red to a pink look when it
 * hits the powerup. Each Update records jump presses from the A or B buttons or right-half
 * touches. It then calls UpdateSmoothedMovementDirection, ApplyGravity and ApplyJumping in that
 * order, carries the character along with any platform it stood on, moves it, and resets the jump
 * state on landing. Jumps are announced through SendMessage, and this class handles DidJump
 * itself. Collision hits pick the platform to ride and the jump height, and leaving the level
 * bounds starts the death sequence.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Inspector-set movement tuning, plus per-frame state marked NonSerialized that PinkController
/// reads and writes every Update.
/// </summary>
[Serializable]
public class PinkControllerMovement
{
	public float walkSpeed;
	
	// Soldier accelleration in the air
	public float inAirControlAcceleration;
	
	// The gravity for the character
	public float gravity;
	
	/// <summary>
	/// Downward speed cap while the red look is active; pinkFallSpeed is the cap for the pink look,
	/// so 5 gives a much slower fall than 20.
	/// </summary>
	public float maxFallSpeed;
	
	public float pinkFallSpeed;
	
	// How fast does the character change speeds?  Higher is faster.
	public float speedSmoothing;
	
	public float rotationSmoothing;
	
	/// <summary>
	/// Input sets this to (inputX, 0, 0) and it keeps its last value when input stops, so speed
	/// decays while the facing holds.
	/// </summary>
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
	
	/// <summary>
	/// Added to every move: a jump inherits the platform velocity here, input adds drift, and a
	/// move that ends grounded clears it.
	/// </summary>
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
/// Jump settings and per-jump flags; jumping, doubleJumping and canDoubleJump are cleared together
/// on landing in PinkController.Update.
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
	
	/// <summary>
	/// lastButtonTime -10 means no press is pending, and lastTime -1 passes the repeat guard at
	/// once because -1 + 0.15 is below 0.
	/// </summary>
	public PinkControllerJumping()
	{
		enabled = true;
		height = 5f;
		doubleJumpHeight = 5f;
		repeatTime = 0.15f;
		timeout = 0.01f;
		lastButtonTime = -10;
		lastTime = -1;
	}
}

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class PinkController : MonoBehaviour
{
	public Transform spawnPoint;

	/// <summary>
	/// When false, input is zeroed, presses are not recorded and double-jump requests are dropped.
	/// </summary>
	public bool canControl;

	public PinkControllerMovement movement;

	public PinkControllerJumping jump;

	public AudioClip jumpSound;

	public AudioClip doubleJumpSound;

	public AudioClip pinkJumpSound;

	public AudioClip pinkDoubleJumpSound;

	public AudioClip hitGround;

	public AudioClip powerupBoost;

	public AudioClip pinkSong;

	public GameObject gameMusic;

	public GameObject propeller;

	public AudioClip propellerSound;

	public bool canPlaySound;

	public AudioClip appleFalling;

	public bool canPlayDeath;

	public GameObject levelBounds;

	public GUITexture left;

	public GUITexture right;

	private bool doubleJumpRequested;

	private CharacterController controller;

	/// <summary>
	/// Platform hit from above during the last Move; the two points store where the character sat
	/// on it in world and platform space, so the next Update can follow its motion.
	/// </summary>
	private Transform activePlatform;

	private Vector3 activeLocalPlatformPoint;

	private Vector3 activeGlobalPlatformPoint;

	private Vector3 lastPlatformVelocity;

	private bool areEmittersOn;

	private GameObject pinkapple;

	private GameObject redapple;

	private GameObject powerup;

	private EnemyDestroyPlayer_Pink enemyDestroyPlayer;

	private AppleLife_Pink appleLife;

	private RedPinkAnimation redPinkAnimation;

	private KeyCage_Pink keyPink;

	private CameraTargetAttributes cameraAttributes;

	/// <summary>
	/// Makes the switch of sibling components to pink happen only once.
	/// </summary>
	private bool changeApple = true;

	public PinkController()
	{
		canControl = true;
		canPlaySound = true;
		canPlayDeath = true;
	}

	public virtual void Awake()
	{
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		SpawnPoint();
		powerup = GameObject.FindWithTag("Powerup");
		pinkapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		pinkapple.SetActive(false);
		redapple.SetActive(true);
	}

	public virtual void Start()
	{
		left = (GUITexture)GameObject.FindWithTag("leftArrow").GetComponent(typeof(GUITexture));
		right = (GUITexture)GameObject.FindWithTag("rightArrow").GetComponent(typeof(GUITexture));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Pink)GetComponent(typeof(EnemyDestroyPlayer_Pink));
		appleLife = (AppleLife_Pink)GetComponent(typeof(AppleLife_Pink));
		redPinkAnimation = (RedPinkAnimation)GetComponent(typeof(RedPinkAnimation));
		keyPink = (KeyCage_Pink)GetComponent(typeof(KeyCage_Pink));
		cameraAttributes = (CameraTargetAttributes)GetComponent(typeof(CameraTargetAttributes));
	}

	public virtual void SpawnPoint()
	{
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}

	// Leaving the level bounds is the fall out of the level.
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == levelBounds)
			StartCoroutine(FallToDeath());
	}

	public virtual IEnumerator FallToDeath()
	{
		propeller.SetActive(false);
		gameMusic.SetActive(false);
		// With the bounds object destroyed, this exit cannot start the sequence again.
		UnityEngine.Object.Destroy(levelBounds);
		if (canPlayDeath)
		{
			GetComponent<AudioSource>().clip = appleFalling;
			GetComponent<AudioSource>().Play();
			canPlayDeath = false;
		}
		canControl = false;
		transform.LookAt(Camera.main.transform);
		yield return new WaitForSeconds(1);
		appleLife.currentLife = 1;
		StartCoroutine(appleLife.Health());
	}

	public virtual void OnDeath()
	{
		StartCoroutine(appleLife.Health());
		enemyDestroyPlayer.hitCount++;
	}

	public virtual void UpdateSmoothedMovementDirection()
	{
		float inputX = Input.GetAxisRaw("Horizontal");
		if (!canControl)
		{
			inputX = 0;
		}
		// Counts as moving when the raw axis exceeds 0.1 in either direction.
		movement.isMoving = Mathf.Abs(inputX) > 0.1f || Mathf.Abs(inputX) < -0.1f;
		if (Input.touchCount == 0)
		{
			Color leftColor = left.color;
			leftColor.a = 0.2f;
			left.color = leftColor;
			Color rightColor = right.color;
			rightColor.a = 0.2f;
			right.color = rightColor;
		}
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					// Each live touch on an arrow sets full input that way and lights the arrow,
					// while a touch off an arrow dims it, so with several touches the last one
					// checked decides the highlight.
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && canControl)
					{
						if (left.HitTest(touch.position))
						{
							inputX = -1;
							Color leftColor = left.color;
							leftColor.a = 1;
							left.color = leftColor;
						}
						else
						{
							Color leftColor = left.color;
							leftColor.a = 0.2f;
							left.color = leftColor;
						}
						if (right.HitTest(touch.position))
						{
							inputX = 1;
							Color rightColor = right.color;
							rightColor.a = 1;
							right.color = rightColor;
						}
						else
						{
							Color rightColor = right.color;
							rightColor.a = 0.2f;
							right.color = rightColor;
						}
					}
					// A lifted touch clears isMoving, but the direction checks below set it again
					// if inputX is still non-zero.
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						movement.isMoving = false;
					}
				}
			}
		}
		// Facing left is yaw 270 with a camera look-ahead of 0; facing right is yaw 90 with a
		// look-ahead of -10 on x.
		if (inputX < -0.1f)
		{
			movement.direction = new Vector3(inputX, 0, 0);
			transform.eulerAngles = new Vector3(0, 270, 0);
			movement.isMoving = true;
			cameraAttributes.maxLookAhead = new Vector2(0, 0);
		}
		if (inputX > 0.1f)
		{
			movement.direction = new Vector3(inputX, 0, 0);
			transform.eulerAngles = new Vector3(0, 90, 0);
			movement.isMoving = true;
			cameraAttributes.maxLookAhead = new Vector2(-10f, 0);
		}
		// Speed eases toward min(|inputX|, 1) × walkSpeed by speedSmoothing × deltaTime each
		// frame, e.g. full input at 60 fps closes 5/60 ≈ 8% of the gap to 15 per frame; with no
		// input it decays toward 0.
		float smoothness = movement.speedSmoothing * Time.deltaTime;
		float targetSpeed = Mathf.Min(Mathf.Abs(inputX), 1.0f);
		targetSpeed *= movement.walkSpeed;
		movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smoothness);
		// Hang time adds up the time in the air and is reset on the ground.
		if (controller.isGrounded)
		{
			movement.hangTime = 0;
		}
		else
		{
			movement.hangTime += Time.deltaTime;
		}
		if (movement.isMoving)
		{
			// Drift grows by inAirControlAcceleration per second in the input's direction and is
			// cleared after each grounded move, so it only builds up in the air.
			movement.inAirVelocity += new Vector3(Mathf.Sign(inputX), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
		}
	}

	public virtual void FixedUpdate()
	{
		// Pins z to 0 so the character stays in the level's plane.
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
	}

	public virtual void ApplyJumping()
	{
		// Blocks a new jump until repeatTime (0.15 s) has passed since the last one.
		if (!(jump.lastTime + jump.repeatTime <= Time.time))
		{
			return;
		}
		// A press counts only while it is less than 0.01 s old. A press recorded by Update this
		// frame is 0 s old, while one from the previous frame at 60 fps is already about 0.017 s
		// old, so in practice only a press from this frame starts a jump. This must run after
		// ApplyGravity, whose grounded reset would otherwise overwrite the jump speed.
		if (controller.isGrounded && jump.enabled && !(Time.time >= jump.lastButtonTime + jump.timeout))
		{
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
			// A jump from a moving platform keeps the platform's velocity.
			movement.inAirVelocity = lastPlatformVelocity;
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void ApplyGravity()
	{
		if (jump.jumping && !jump.reachedApex && !(movement.verticalSpeed > 0))
		{
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		// A double jump is requested by A or B in mid-jump, or while airborne without a jump and
		// falling faster than 12 units/s.
		if (jump.jumping && !jump.doubleJumping && Input.GetButtonDown("A") || jump.jumping && !jump.doubleJumping && Input.GetButtonDown("B") || !controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12f && Input.GetButtonDown("A") || !controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12f && Input.GetButtonDown("B"))
		{
			doubleJumpRequested = true;
		}
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				// The touch version: a touch starting on the right half of the screen, under the
				// same jump or fall conditions.
				if (!(touch.position.x < Screen.width / 2) && (jump.jumping && touch.phase == TouchPhase.Began && !jump.doubleJumping || !controller.isGrounded && touch.phase == TouchPhase.Began && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12f))
				{
					doubleJumpRequested = true;
				}
			}
		}
		// The request becomes a double jump only while the player has control.
		if (doubleJumpRequested)
		{
			Debug.Log("Can Double Jump");
			jump.canDoubleJump = canControl;
			doubleJumpRequested = false;
		}
		// A request made while touching the ceiling leaves canDoubleJump set, so the double jump
		// fires on a later frame or is cleared on landing.
		if (jump.canDoubleJump && !IsTouchingCeiling())
		{
			jump.doubleJumping = true;
			if (redapple.activeSelf)
			{
				GetComponent<AudioSource>().PlayOneShot(doubleJumpSound);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(pinkDoubleJumpSound);
			}
			// The gravity step below is still subtracted from this speed within the same call.
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
			jump.canDoubleJump = false;
		}
		// On the ground the speed is reset to one frame of gravity, e.g. -1 at 60 fps with a
		// gravity of 60, which gives a small downward push on each move.
		if (controller.isGrounded)
		{
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		}
		else
		{
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		}
		// Caps the fall at -20 for the red look and -5 for the pink look.
		if (redapple.activeSelf)
		{
			movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
		}
		if (pinkapple.activeSelf)
		{
			movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.pinkFallSpeed);
		}
	}

	/// <summary>
	/// Launch speed v = √(2·h·g) that peaks at height h under this gravity, e.g. h = 5 and g = 60
	/// give √600 ≈ 24.5, and the jump pad's 40 gives about 69.3.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}

	public virtual void DidJump()
	{
		if (pinkapple.activeSelf)
		{
			GetComponent<AudioSource>().volume = 0.2f;
			GetComponent<AudioSource>().spatialBlend = 0;
			GetComponent<AudioSource>().PlayOneShot(pinkJumpSound);
		}
		if (redapple.activeSelf)
		{
			GetComponent<AudioSource>().volume = 0.2f;
			GetComponent<AudioSource>().spatialBlend = 0;
			GetComponent<AudioSource>().PlayOneShot(jumpSound);
		}
		jump.jumping = true;
		jump.reachedApex = false;
		// lastTime feeds the repeat guard in ApplyJumping, and setting lastButtonTime back to -10
		// keeps the same press from starting a second jump.
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}

	public virtual void Update()
	{
		if (pinkapple.activeSelf && changeApple)
		{
			enemyDestroyPlayer.red = false;
			enemyDestroyPlayer.pink = true;
			appleLife.red = false;
			appleLife.pink = true;
			redPinkAnimation.red = false;
			redPinkAnimation.pink = true;
			keyPink.pink = true;
			keyPink.red = false;
			changeApple = false;
		}
		// The propeller clip starts on the ground and is not restarted while it still plays.
		if (pinkapple.activeSelf && controller.isGrounded && canPlaySound && !propeller.GetComponent<AudioSource>().isPlaying)
		{
			propeller.GetComponent<AudioSource>().clip = propellerSound;
			propeller.GetComponent<AudioSource>().Play();
		}
		if (!jump.jumping && Input.GetButtonDown("A") && canControl || !jump.jumping && Input.GetButtonDown("B") && canControl)
		{
			jump.lastButtonTime = Time.time;
		}
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.position.x > Screen.width / 2)
				{
					for (int i = 0; i < Input.touchCount; i++)
					{
						if (!jump.jumping && Input.GetTouch(i).phase == TouchPhase.Began && Input.GetTouch(i).position.x > Screen.width / 2 && canControl)
						{
							jump.lastButtonTime = Time.time;
						}
					}
				}
			}
		}
		// Order matters: input sets the horizontal speed, gravity and double jumps set the
		// vertical speed, and then a fresh jump can replace it.
		UpdateSmoothedMovementDirection();
		ApplyGravity();
		ApplyJumping();
		if (activePlatform != null)
		{
			// The character shifts by however far its stored contact point on the platform moved
			// since the last frame, and that shift over deltaTime is the velocity a jump inherits.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = newGlobalPlatformPoint - activeGlobalPlatformPoint;
			transform.position += moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}
		else
		{
			lastPlatformVelocity = Vector3.zero;
		}
		// Cleared before Move, so it is set again only by a hit during this move.
		activePlatform = null;
		Vector3 oldPosition = new Vector3();
		oldPosition = transform.position;
		// E.g. facing right at speed 15 with verticalSpeed -1 and no drift gives (15, -1, 0) per
		// second, scaled by deltaTime.
		Vector3 move = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		move *= Time.deltaTime;
		movement.collisionFlags = controller.Move(move);
		// Measured from the actual displacement, so it reflects collisions rather than the
		// requested move.
		movement.velocity = (transform.position - oldPosition) / Time.deltaTime;
		if (activePlatform != null)
		{
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		// Landing after a jump plays the landing clip, clears every jump flag, sends DidLand and,
		// unless the motion is near zero, faces the direction of travel.
		if (controller.isGrounded)
		{
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping || jump.doubleJumping)
			{
				GetComponent<AudioSource>().PlayOneShot(hitGround);
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				doubleJumpRequested = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				Vector3 combinedDirection = movement.direction * movement.speed + movement.inAirVelocity;
				if (!(combinedDirection.sqrMagnitude <= 0.01f))
				{
					movement.direction = combinedDirection.normalized;
				}
			}
		}
	}

	/// <summary>
	/// Launches to the given height from anywhere. Clearing collisionFlags keeps a stale ceiling
	/// hit from blocking a double jump, doubleJumping false allows a new one, and DidJump marks the
	/// jump as started.
	/// </summary>
	public virtual void SuperJump(float height)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
		movement.collisionFlags = CollisionFlags.None;
		jump.doubleJumping = false;
		SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void SuperJump(float height, Vector3 jumpVelocity)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = CollisionFlags.None;
		jump.doubleJumping = false;
		SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Reaching the Finish object silences and hides the propeller and stops colliding with the
		// object; after 2 s it disables the animation component and this controller.
		if (hit.gameObject.tag == "Finish")
		{
			canPlaySound = false;
			propeller.GetComponent<AudioSource>().loop = false;
			propeller.GetComponent<AudioSource>().Stop();
			propeller.SetActive(false);
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
			yield return new WaitForSeconds(2);
			redPinkAnimation.enabled = false;
			enabled = false;
		}
		// The powerup swaps to the pink look and music and sets the main camera's scrolling
		// distance to 25.
		if (hit.gameObject == powerup)
		{
			GetComponent<AudioSource>().PlayOneShot(powerupBoost);
			redapple.SetActive(false);
			pinkapple.SetActive(true);
			powerup.SetActive(false);
			gameMusic.GetComponent<AudioSource>().clip = pinkSong;
			gameMusic.GetComponent<AudioSource>().Play();
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 25;
		}
		// Hits while moving upward end here, so the platform and jump-pad checks only see downward
		// or sideways contact.
		if (!(hit.moveDirection.y <= 0.01f))
		{
			yield break;
		}
		// A steep downward hit on a near-flat top, with a normal y above 0.9, becomes the platform
		// to ride.
		if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
		{
			activePlatform = hit.collider.transform;
		}
		// Landing on a jumpPad sets the next jump's height to 40, and any other such hit sets it
		// back to 5.
		if (hit.gameObject.tag == "jumpPad")
		{
			jump.height = 40;
		}
		else
		{
			jump.height = 5;
		}
	}

	public virtual float GetSpeed()
	{
		return movement.speed;
	}

	public virtual Vector3 GetVelocity()
	{
		return movement.velocity;
	}

	public virtual bool IsMoving()
	{
		return movement.isMoving;
	}

	public virtual bool IsJumping()
	{
		return jump.jumping;
	}

	public virtual bool IsTouchingCeiling()
	{
		return (movement.collisionFlags & CollisionFlags.Above) != 0;
	}

	public virtual Vector3 GetDirection()
	{
		return movement.direction;
	}

	public virtual float GetHangTime()
	{
		return movement.hangTime;
	}

	public virtual void Reset()
	{
		gameObject.tag = "Player";
	}

	public virtual void SetControllable(bool controllable)
	{
		canControl = controllable;
	}

	public virtual void Main()
	{
	}
}
