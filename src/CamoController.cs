/*
 * Side-view controller for an apple that switches from its red form to a camo form. Each Update
 * records jump presses from the A and B buttons or touches. UpdateSmoothedMovementDirection turns
 * input and the on-screen arrows into a direction and smoothed speed. ApplyGravity handles the
 * double jump and gravity, and ApplyJumping starts a buffered ground jump.
 * CharacterController.Move applies the sum and carries the player along a platform stood on.
 * Collision callbacks switch form at the powerup, end control at Finish and set the jump height on
 * jump pads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamoControllerJumping{
	public bool enabled = true;
	
	/** How high do we jump when pressing jump and letting go immediately */
	public float height = 5.0f;
	
	/** How high do we jump on the second jump in the air */
	public float doubleJumpHeight = 5.0f;
	
	/** This prevents inordinarily too quick jumping */
	[System.NonSerialized]
	public float repeatTime = 0.05f;
	/// <summary>
	/// Not serialized, so these runtime values always start from the defaults here; timeout is how
	/// long a press stays buffered, and lastButtonTime -10 means no press is pending.
	/// </summary>
	[System.NonSerialized]
	public float timeout = 0.15f;
	[System.NonSerialized]
	public bool jumping = false;
	[System.NonSerialized]
	public bool doubleJumping = false;
	[System.NonSerialized]
	public bool canDoubleJump = false;
	[System.NonSerialized]
	public bool reachedApex = false;
	[System.NonSerialized]
	public float lastButtonTime = -10;
	[System.NonSerialized]
	public float lastTime = -1;
	[System.NonSerialized]
	public float lastStartHeight = 0;
}

[System.Serializable]
public class CamoControllerMovement{
	public float walkSpeed = 15.0f;
	public float inAirControlAcceleration = 1.0f;
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;
	public float speedSmoothing = 5.0f;
	public float rotationSmoothing;
	[System.NonSerialized]
	public Vector3 direction = Vector3.zero;
	[System.NonSerialized]
	public float verticalSpeed = 0.0f;
	[System.NonSerialized]
	public float speed = 0.0f;
	[System.NonSerialized]
	public bool isMoving = false;
	[System.NonSerialized]
	public CollisionFlags collisionFlags;
	[System.NonSerialized]
	public Vector3 velocity;
	[System.NonSerialized]
	public Vector3 inAirVelocity = Vector3.zero;
	[System.NonSerialized]
	public float hangTime = 0;
}

[RequireComponent(typeof(CharacterController))]
public class CamoController : MonoBehaviour
{
	public Transform spawnPoint;
	public bool canControl = true;
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip hitGround;
	public AudioClip powerupBoost;
	public AudioClip camoSong;
	public GameObject gameMusic;
	public GameObject levelBounds;
	public AudioClip appleFalling;
	public bool canPlayDeath = true;
	public GameObject camoUI;
	public GameObject camoLabel;
	public AudioClip jumpBravo;
	public AudioClip doubleJumpBravo;
	public AudioClip bravoFalling;
	public GUITexture left;
	public GUITexture right;
	/// <summary>
	/// doubleJumpRequested holds a double-jump input until the next ApplyGravity call; changeApple
	/// makes the camo switch in Update happen once.
	/// </summary>
	bool doubleJumpRequested = false;
	bool changeApple = true;
	public CamoControllerMovement movement = new CamoControllerMovement();
	public CamoControllerJumping jump = new CamoControllerJumping();

	CharacterController controller;
	/// <summary>
	/// activePlatform is the surface stood on during the last Move; the two points record the
	/// player's spot on it in world and local space, so the next frame can measure how far it
	/// moved.
	/// </summary>
	Transform activePlatform;
	Vector3 activeLocalPlatformPoint;
	Vector3 activeGlobalPlatformPoint;
	Vector3 lastPlatformVelocity;
	GameObject camoapple;
	GameObject redapple;
	GameObject powerup;
	EnemyDestroyPlayer_Camo enemyDestroyPlayer;
	AppleLife_Camo appleLife;
	RedCamoAnimation redCamoAnimation;
	KeyCage_Camo keyCamo;
	CamoShoot camoShoot;
	CameraTargetAttributes cameraAttributes;

	void Awake ()
	{
		camoUI.SetActive (false);
		camoLabel.SetActive (false);
		Camera.main.enabled = true;
		movement.direction = transform.TransformDirection (Vector3.forward);
		controller = GetComponent (typeof(CharacterController)) as CharacterController;
		SpawnPoint ();
		// FindWithTag finds only active objects, so both forms are looked up before the camo form
		// is hidden.
		camoapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		camoapple.SetActive (false);
		redapple.SetActive (true);
		powerup = GameObject.FindWithTag("Powerup");
	}

	void Start()
	{
		left = GameObject.FindWithTag("leftArrow").GetComponent (typeof(GUITexture)) as GUITexture;
		right = GameObject.FindWithTag("rightArrow").GetComponent (typeof(GUITexture)) as GUITexture;
		enemyDestroyPlayer = GetComponent (typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo;
		appleLife = GetComponent (typeof(AppleLife_Camo)) as AppleLife_Camo;
		redCamoAnimation = GetComponent (typeof(RedCamoAnimation)) as RedCamoAnimation;
		keyCamo = GetComponent (typeof(KeyCage_Camo)) as KeyCage_Camo;
		camoShoot = GetComponent (typeof(CamoShoot)) as CamoShoot;
		cameraAttributes = GetComponent (typeof(CameraTargetAttributes)) as CameraTargetAttributes;
	}


	void SpawnPoint(){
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

	IEnumerator FallToDeath(){
		gameMusic.SetActive (false);
		Destroy(levelBounds);
		// canPlayDeath lets the falling sound play only once, with the clip matching the active
		// form.
		if (canPlayDeath) {
			if(redapple.activeSelf)
				GetComponent<AudioSource>().clip = appleFalling;
			else
				GetComponent<AudioSource>().clip = bravoFalling;
			GetComponent<AudioSource>().Play ();
			canPlayDeath = false;
		}
		canControl = false;
		transform.LookAt (Camera.main.transform);
		yield return new WaitForSeconds (1.0f);
		appleLife.currentLife = 0;
	}

	public virtual void OnDeath(){
		appleLife.currentLife = appleLife.currentLife - 1;
		enemyDestroyPlayer.hitCount = enemyDestroyPlayer.hitCount + 1;
	}

	void UpdateSmoothedMovementDirection ()
	{
		
		// GetAxisRaw gives -1, 0 or 1 for keys; losing control zeroes it, and the touch branch
		// checks canControl too.
		var inputX = Input.GetAxisRaw ("Horizontal");

		if(!canControl)
			inputX = 0;

		movement.isMoving = Mathf.Abs (inputX) > 0.1f;
		
		// Arrows show alpha 0.2 when idle and 1 while touched; a right-arrow touch wins over a
		// left one because it is checked second.
		if(Input.touchCount == 0){
			left.color = (new Color(left.color.r,left.color.g,left.color.b, 0.2f));
			right.color = (new Color(right.color.r,right.color.g,right.color.b, 0.2f));
		}

		if (Input.touchCount > 0) {
			foreach(Touch touch  in Input.touches){
				for (int i = 0; i < Input.touchCount; i++) {
					if((touch.phase != TouchPhase.Ended) && (touch.phase != TouchPhase.Canceled) && canControl){
						if((left.HitTest(touch.position)) == true){	
							inputX = -1;
							left.color = (new Color(left.color.r,left.color.g,left.color.b, 1));
						}
						else
							left.color = (new Color(left.color.r,left.color.g,left.color.b, 0.2f));

						if((right.HitTest(touch.position)) == true){
							inputX = 1;
							right.color = (new Color(right.color.r,right.color.g,right.color.b, 1));
						}
						else
							right.color = (new Color(right.color.r,right.color.g,right.color.b, 0.2f));

					}
					else if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)){
						movement.isMoving = false;
					}
				}
			}
		}

        // Direction changes only when input passes 0.1 either way, so with no input the last
        // direction stays while speed eases to zero; facing 270 or 90 degrees about y turns the
        // model, and the camera look-ahead follows.
        if (inputX < -0.1f) {
			movement.direction = new Vector3(inputX,0,0);
            transform.eulerAngles = new Vector3(0, 270, 0);
 			movement.isMoving = true;
			cameraAttributes.maxLookAhead = new Vector2(0,0);
        }    
 
        if (inputX > 0.1f)
        {
			movement.direction = new Vector3(inputX,0,0);
            transform.eulerAngles = new Vector3(0, 90, 0);
			movement.isMoving = true;
			cameraAttributes.maxLookAhead = new Vector2(-10,0);
        }

		// Speed closes speedSmoothing*deltaTime of the gap each frame: at 5 and 60 fps that is
		// about 8%, so from rest toward walkSpeed 15 it gains about 1.25 on the first frame.
		var smoothness = movement.speedSmoothing * Time.deltaTime;
		var targetSpeed = Mathf.Min (Mathf.Abs(inputX), 1.0f);
		targetSpeed *= movement.walkSpeed;
		movement.speed = Mathf.Lerp (movement.speed, targetSpeed, smoothness);

		// hangTime adds up the time in the air and is reset on the ground.
		if (controller.isGrounded)
			movement.hangTime = 0;
		else
			movement.hangTime += Time.deltaTime;
		// Held input in the air adds inAirControlAcceleration per second to inAirVelocity in the
		// input's direction; landing and a ground jump reset it.
		if (movement.isMoving)
			movement.inAirVelocity += new Vector3(Mathf.Sign(inputX),0,0) * Time.deltaTime * movement.inAirControlAcceleration;

	}


	void FixedUpdate(){
		// Pins the player to z = 0 so motion stays in the x-y plane.
		var pos = transform.position;
		pos.z = 0;
		transform.position = pos;

	}



	void ApplyJumping ()
	{
		// Prevent jumping too fast after each other
		if (jump.lastTime + jump.repeatTime > Time.time)
			return;
			
		// A press is buffered: pressed at t = 3.00, landing at 3.10 still jumps, landing at 3.20
		// misses the 0.15 s timeout. The message reaches DidJump on this object, which consumes
		// the press.
		if (controller.isGrounded && jump.enabled &&
				Time.time < jump.lastButtonTime + jump.timeout) {
			// Apply the current jumping speed
			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
			movement.inAirVelocity = Vector3.zero;
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}


	void ApplyGravity ()
	{
		// Apply gravity
		bool hasControl = true;
		if(!canControl)
			hasControl = false;
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0) {
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}



		// One air jump per airtime: after a normal jump, or after walking off a ledge before
		// falling faster than 12 per second, which with gravity 60 happens about 0.2 s after
		// leaving the edge.
		if (((jump.jumping && !jump.doubleJumping && Input.GetButtonDown ("A")) ||
			(jump.jumping && !jump.doubleJumping && Input.GetButtonDown ("B")) ||
			(!controller.isGrounded && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed < -12.0f) && Input.GetButtonDown ("A")) ||
			(!controller.isGrounded && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed < -12.0f) && Input.GetButtonDown ("B")))) {
			doubleJumpRequested = true;
		}

		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) { 
				if (touch.position.x >= Screen.width / 2 && (!camoapple.activeSelf || touch.position.y < Screen.height / 2)) {

						// Only new touches on the right half count, as the buttons need a press. The
						// camo form fires missiles from the upper half, so it jumps from the lower
						// right quarter only, as in Update.
						if((jump.jumping && touch.phase == TouchPhase.Began && !jump.doubleJumping)
					  	|| (!controller.isGrounded && touch.phase == TouchPhase.Began && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed < -12.0f)))
						
						{
						doubleJumpRequested = true;
						}
				}
			}
		}

		// The one-frame latch becomes canDoubleJump, only while the player has control. That flag
		// stays set until the jump happens or landing clears it.
		if (doubleJumpRequested) {
			Debug.Log ("Can Double Jump");
			jump.canDoubleJump = hasControl;
			doubleJumpRequested = false;
		}
		// Against a ceiling the pending double jump waits; IsTouchingCeiling reads the flags from
		// the last Move.
		if (jump.canDoubleJump && !IsTouchingCeiling()) {
			
			jump.doubleJumping = true;
			if(redapple.activeSelf)
				GetComponent<AudioSource>().PlayOneShot (doubleJumpSound);
			else
				GetComponent<AudioSource>().PlayOneShot (doubleJumpBravo);

			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.doubleJumpHeight);
			jump.canDoubleJump = false;
		}

		// On the ground a small downward speed keeps the controller pressed to the floor; in the
		// air speed drops by gravity per second, and Max caps the fall, so with 60 and 20 the cap
		// is reached a third of a second after the apex.
		if (controller.isGrounded)
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		else
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;

		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}

	float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// Launch speed that rises exactly targetJumpHeight under constant gravity: height 5 and
		// gravity 60 give sqrt(600), about 24.5; the jump pad's 40 gives about 69.3.
		return Mathf.Sqrt (2 * targetJumpHeight * movement.gravity);
	}

	void DidJump ()
	{	
		if(redapple.activeSelf)
			GetComponent<AudioSource>().PlayOneShot (jumpSound);
		else
			{
				GetComponent<AudioSource>().PlayOneShot (jumpBravo);
				GetComponent<AudioSource>().volume = 0.4f;
			}
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		// Setting lastButtonTime to -10 consumes the buffered press so landing does not jump
		// again.
		jump.lastButtonTime = -10;
	}


	void Update ()
	{
		if(camoapple.activeSelf && changeApple == true)
		{
			enemyDestroyPlayer.red = false;
			enemyDestroyPlayer.camo = true;
			appleLife.red = false;
			appleLife.camo = true;
			redCamoAnimation.red = false;
			redCamoAnimation.camo = true;
			keyCamo.camo = true;
			keyCamo.red = false;
			camoShoot.camo = true;
			changeApple = false;
	
		}

		// && binds tighter than ||, so each button counts only when not jumping and under control;
		// camo touches count in the lower right quarter, red ones anywhere in the right half.
		if (!jump.jumping && Input.GetButtonDown ("A") && canControl || !jump.jumping && Input.GetButtonDown ("B") && canControl) 
			jump.lastButtonTime = Time.time;

		if (Input.touchCount > 0) {
			if (camoapple.activeSelf) {
				foreach (Touch touch in Input.touches)
					if (touch.position.x > Screen.width / 2)
						if (touch.position.y < Screen.height / 2){
						for (int i = 0; i < Input.touchCount; i++) {
							if (!jump.jumping) {
								if (touch.phase == TouchPhase.Began && canControl)	
									jump.lastButtonTime = Time.time;
							}
						}
					}
			} else if (redapple.activeSelf) {
				foreach (Touch touch in Input.touches) {
					if (touch.position.x > Screen.width / 2) {
						for (int i = 0; i < Input.touchCount; i++) {
							if (!jump.jumping) {
								if (touch.phase == TouchPhase.Began && canControl)
									jump.lastButtonTime = Time.time;
							}
						}
					}
				}
			}
		}

		// Gravity runs before ApplyJumping, so a ground jump's launch speed replaces the small
		// ground speed instead of being reduced in the same frame.
		UpdateSmoothedMovementDirection ();

		ApplyGravity ();

		ApplyJumping ();

		// Moves the player with the platform: the point stored after the last Move is placed with
		// the platform's current pose, and the player shifts by the difference.
		if (activePlatform != null) {

			var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		} else {
			lastPlatformVelocity = Vector3.zero;
		}

		// Cleared before Move; OnControllerColliderHit sets it again during Move only when the
		// player lands on top of a surface.
		activePlatform = null;

		var lastPosition = transform.position;
		var currentMovementOffset = movement.direction * movement.speed + new Vector3(0,movement.verticalSpeed,0) + movement.inAirVelocity;		
		currentMovementOffset *= Time.deltaTime;
		
		movement.collisionFlags = controller.Move(currentMovementOffset);
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;

		if (activePlatform != null) {
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		
		if (controller.isGrounded == true) {
			movement.inAirVelocity = Vector3.zero;

			if (jump.jumping || jump.doubleJumping) {
				
				GetComponent<AudioSource>().PlayOneShot (hitGround);

				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				doubleJumpRequested = false;
				SendMessage ("DidLand", SendMessageOptions.DontRequireReceiver);

				var landingVelocity = movement.direction * movement.speed + movement.inAirVelocity;

				// After landing, a speed above 0.1 makes the direction a unit vector along the
				// landing motion.
				if (landingVelocity.sqrMagnitude > 0.01f) {
					movement.direction = landingVelocity.normalized;
				}
			}
		}
	}

	/// <summary>
	/// Launches from outside: clearing the flags keeps a stale ceiling hit from blocking a double
	/// jump, and resetting doubleJumping allows one more air jump.
	/// </summary>
	public void SuperJump (float height)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.collisionFlags = CollisionFlags.None;
		jump.doubleJumping = false;
		SendMessage ("DidJump", SendMessageOptions.DontRequireReceiver);
	}

	public void SuperJump (float height, Vector3 jumpVelocity)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = CollisionFlags.None;
		jump.doubleJumping = false;
		SendMessage ("DidJump", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// As a coroutine, everything before its first yield runs during controller.Move; a Finish hit
	/// pauses it, so for that hit the checks below run only after the waits.
	/// </summary>
	IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Finish") {
			Physics.IgnoreCollision (hit.collider, GetComponent<Collider>());
			yield return new WaitForSeconds (2.0f);
			canControl = false;
			redCamoAnimation.enabled = false;
			yield return new WaitForSeconds (0.0001f);
			this.enabled = false;
		}

		// The powerup is deactivated after the swap, so this branch runs once.
		if (hit.gameObject == powerup) {
			GetComponent<AudioSource>().PlayOneShot (powerupBoost);
			camoUI.SetActive (true);
			camoLabel.SetActive (true);
			redapple.SetActive (false);
			camoapple.SetActive (true);
			powerup.SetActive (false);
			gameMusic.GetComponent<AudioSource>().clip = camoSong;
			gameMusic.GetComponent<AudioSource>().Play ();
			camoShoot.canCount = true;
		}
			
		// Hits while moving up are ignored; a surface becomes the platform only when moving mostly
		// down onto a nearly flat top.
		if (hit.moveDirection.y > 0.01f)
			yield break;
		if (hit.moveDirection.y < -0.9f) {
			if (hit.normal.y > 0.9f) {
				activePlatform = hit.collider.transform;
			}
		}
		
		// Any hit not moving up sets the height, so the inspector value gives way to 5 on the
		// first such contact, and a jumpPad gives 40.
		if (hit.gameObject.tag == "jumpPad")
		{
			jump.height = 40;
		}
		else
		{
			jump.height = 5;
		}
	}

	// Various properties

	public float GetSpeed ()
	{
		return movement.speed;
	}
	
	public Vector3 GetVelocity ()
	{
		return movement.velocity;
	}
	
	public bool IsMoving ()
	{
		return movement.isMoving;
	}
	
	public bool IsJumping ()
	{
		return jump.jumping;
	}
	
	public bool IsTouchingCeiling ()
	{
		return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
	}

	public Vector3 GetDirection ()
	{
		return movement.direction;
	}
	
	public float GetHangTime () {
		return movement.hangTime;
	}

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset, so new instances get
	/// the Player tag.
	/// </summary>
	public void Reset ()
	{
		gameObject.tag = "Player";
	}

	public void SetControllable (bool controllable)
	{
		canControl = controllable;
	}
}
