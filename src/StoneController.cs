/*
 * Drives a player character through a CharacterController. Each Update first records jump presses
 * from the A/B buttons or from touches on the right half of the screen.
 * UpdateSmoothedMovementDirection then reads horizontal input from the axis or two on-screen arrow
 * textures, ApplyGravity handles double jumps, air smashes and gravity, and ApplyJumping starts a
 * ground jump. The horizontal, vertical and in-air velocities are combined and passed to Move, and
 * the character is carried along with the platform it last landed on. Collision hits switch the
 * character between two forms, smash or push crates and set the jump height, sharing their state
 * through the movement and jump objects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class StoneController : MonoBehaviour
{
	public bool canControl = true;
	public Transform spawnPoint;
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip destroyCrateSound;
	public AudioClip hitGround;
	public AudioClip powerupBoost;
	public AudioClip stoneSong;
	public GameObject gameMusic;
	public GameObject levelBounds;
	public AudioClip appleFalling;

	/// <summary>
	/// Set in ApplyGravity when a second press is seen in the air and consumed in the same call;
	/// landing clears it too.
	/// </summary>
	bool doubleJumpRequested = false;

	public KnightControllerMovement movement;
	public KnightControllerJumping jump;
	
	CharacterController controller;
	/// <summary>
	/// Platform the character last landed on, set by collision hits during Move.
	/// </summary>
	Transform activePlatform;
	/// <summary>
	/// Character position relative to the platform and in world space after the last move; next
	/// frame the local point is turned back into world space and the difference is how far the
	/// platform carried it.
	/// </summary>
	Vector3 activeLocalPlatformPoint;
	Vector3 activeGlobalPlatformPoint;
	Vector3 lastPlatformVelocity;

	/// <summary>
	/// The two forms of the character. Awake and the powerup hit keep exactly one of them active.
	/// Their activeSelf picks sounds, walk speed, push power and whether an air smash is allowed.
	/// </summary>
	GameObject stoneapple;
	GameObject redapple;
	GameObject powerup;
	public GameObject woodParticle;

	public bool canPlayDeath = true;
	public bool bonusCrateSmash;

	EnemyDestroyPlayer_Stone enemyDestroyPlayer;
	KeyCage_Stone keyStone;
	RedStoneAnimation redStoneAnimation;
	AppleLife_Stone appleLife;
	CameraTargetAttributes cameraAttributes;

	public AudioClip tombStoneJump1;
	public AudioClip tombStoneJump2;
	public AudioClip tombStoneSmash;
	public AudioClip tombStoneKick;
	public AudioClip tombStoneFall;

	/// <summary>
	/// Makes the companion components switch to the stone form only once, on the first Update where
	/// the stone object is active.
	/// </summary>
	bool changeApple = true;

	public float LightpushPower = 5.0f;
	public float HeavypushPower = 30.0f;
	/// <summary>
	/// -1 sets every bit, so by default bodies on any layer may be pushed.
	/// </summary>
	public LayerMask pushLayers = -1;
	public GUITexture left;
	public GUITexture right;
	
	public virtual void Awake ()
	{
		movement.direction = transform.TransformDirection (Vector3.forward);
		
		controller = GetComponent (typeof(CharacterController)) as CharacterController;

		// Places the character at the spawn point with zeroed speeds before the forms are looked
		// up.
		SpawnPoint();

		stoneapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		// The character starts in the red form; only touching the powerup object enables the stone
		// form.
		stoneapple.SetActive(false);
		redapple.SetActive(true);
		powerup = GameObject.FindWithTag("Powerup");
	}
	
	public virtual void Start ()
	{
		left = GameObject.FindWithTag("leftArrow").GetComponent(typeof(GUITexture)) as GUITexture;
		right = GameObject.FindWithTag("rightArrow").GetComponent(typeof(GUITexture)) as GUITexture;

		enemyDestroyPlayer = GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone;
		keyStone = GetComponent(typeof(KeyCage_Stone)) as KeyCage_Stone;
		redStoneAnimation = GetComponent(typeof(RedStoneAnimation)) as RedStoneAnimation;
		appleLife = GetComponent(typeof(AppleLife_Stone)) as AppleLife_Stone;
		cameraAttributes = GetComponent(typeof(CameraTargetAttributes)) as CameraTargetAttributes;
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

	/// <summary>
	/// Runs as a coroutine: it stops the music, removes the bounds, plays the fall sound, takes
	/// control away and faces the camera, then after one second sets life to zero.
	/// </summary>
	public virtual IEnumerator FallToDeath()
	{
		gameMusic.SetActive(false);
		Destroy(levelBounds);

		// canPlayDeath limits the fall sound to a single play.
		if (canPlayDeath) {
			if (redapple.activeSelf)
				GetComponent<AudioSource>().clip = appleFalling;
			else
				GetComponent<AudioSource>().clip = tombStoneFall;
			GetComponent<AudioSource>().Play();

			canPlayDeath = false;
		}

		canControl = false;
		transform.LookAt(Camera.main.transform);

		yield return new WaitForSeconds(1);
		(GetComponent(typeof(AppleLife_Stone)) as AppleLife_Stone).currentLife = 0;
	}

	/// <summary>
	/// Only changes counters, which the life and enemy components read.
	/// </summary>
	public virtual void OnDeath()
	{
		appleLife.currentLife = appleLife.currentLife - 1;
		enemyDestroyPlayer.hitCount = enemyDestroyPlayer.hitCount + 1;
	}

	/// <summary>
	/// Color is a struct, so the copy is changed and then written back.
	/// </summary>
	void SetAlpha (GUITexture texture, float alpha)
	{
		Color color = texture.color;
		color.a = alpha;
		texture.color = color;
	}
	
	public virtual void UpdateSmoothedMovementDirection  (){

		// The unsmoothed axis value is forced to 0 while control is off, which also blocks touch
		// input below.
		float h = Input.GetAxisRaw("Horizontal");
		if ( !canControl )
				h = 0;
	
			movement.isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(h) < -0.1f;



			// With no touches, both arrows are dimmed to an alpha of 0.2.
			if (Input.touchCount == 0) {
				SetAlpha(left, 0.2f);
				SetAlpha(right, 0.2f);
			}

			// An active touch over an arrow overrides h with -1 or 1 and lights that arrow. The
			// right arrow is checked last, so it wins if both arrows are touched.
			if (Input.touchCount > 0) {
				foreach (Touch touch in Input.touches)
				{
					for ( int i = 0; i < Input.touchCount; i++)
					{
						if ( touch.phase != TouchPhase.Ended &&
							 touch.phase != TouchPhase.Canceled && canControl) {
						
							if(left.HitTest(touch.position)) {
								h = -1f;
								SetAlpha(left, 1);
							} else {
								SetAlpha(left, 0.2f);
							}
						
							if(right.HitTest(touch.position)) {
								h = 1;
								SetAlpha(right, 1);
							} else {
								SetAlpha(right, 0.2f);
							}
						}

						// A touch that ends clears isMoving, but a nonzero h below sets it again.
						if ( touch.phase == TouchPhase.Ended ||
							touch.phase == TouchPhase.Canceled) {
							movement.isMoving = false;
						}
					}

				}

			}

		// Negative input turns the model to face -x (yaw 270) and clears the camera look-ahead.
		// Positive input faces +x (yaw 90) with an x look-ahead of -10.
		if ( h < -0.1f)	{
			movement.direction = new Vector3(h, 0, 0);
			transform.eulerAngles = new Vector3 (0, 270, 0);
			movement.isMoving = true;
			cameraAttributes.maxLookAhead = new Vector2 (0, 0);
		}

		if ( h > 0.1f) {
			movement.direction = new Vector3(h, 0, 0);
			transform.eulerAngles = new Vector3 (0, 90, 0);
			movement.isMoving = true;
			cameraAttributes.maxLookAhead = new Vector2 (-10, 0);
		}
	
		// Speed eases toward walkSpeed times abs(h). For example, with speedSmoothing 10 at 60 fps
		// the factor is about 0.17, so the first frame from 0 toward 15 reaches 2.5.
		float smoothFactor = movement.speedSmoothing * Time.deltaTime;
		float normalizedSpeed = Mathf.Min(Mathf.Abs (h), 1.0f);

		normalizedSpeed *= movement.walkSpeed;
		movement.speed = Mathf.Lerp( movement.speed, normalizedSpeed, smoothFactor );

		// Hang time adds up the time in the air and is reset on the ground.
		if (controller.isGrounded)
			movement.hangTime = 0;

		// walkSpeed is set after it has been used, so a change of form affects speed from the next
		// frame.
		if (stoneapple.activeSelf)
			movement.walkSpeed = 10;
		else
			movement.walkSpeed = 15;

		if (!controller.isGrounded)
			movement.hangTime += Time.deltaTime;

		// While moving, in-air velocity grows by inAirControlAcceleration per second in the sign
		// of h. It is zeroed on landing and at each ground jump.
		if ( movement.isMoving )
			movement.inAirVelocity = movement.inAirVelocity + new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;

	}

	/// <summary>
	/// Pins the character to z = 0 on every physics step so it moves only in the x-y plane.
	/// </summary>
	public virtual void FixedUpdate(){
		float newZ = 0;
		Vector3 tempPosition = transform.position;
		tempPosition.z = newZ;
		transform.position = tempPosition;
	}
	
	public virtual void ApplyJumping  (){
		// Prevent jumping too fast after each other
		if (jump.lastTime + jump.repeatTime > Time.time)
			return;
		
		// Update sets lastButtonTime on a press and DidJump resets it to -10, so one press starts
		// at most one jump, and only within timeout seconds of that press.
		if ( controller.isGrounded && jump.enabled &&  (Time.time < jump.lastButtonTime + jump.timeout )   ){
			// Jump
			// - Only when pressing the button down
			// - With a timeout so you can press the button slightly before landing		

			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
			movement.inAirVelocity = Vector3.zero;
			// DidJump on this object sets the jumping state and the timing values.
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void  ApplyGravity  (){

		// Marks the apex once per jump, when vertical speed stops being positive.
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
		{
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}

		// A press counts as a double jump during a normal jump, or while airborne without having
		// jumped, as long as the downward speed is not above 12.
		if ((jump.jumping && !jump.doubleJumping && Input.GetButtonDown ("A" )) || (jump.jumping && !jump.doubleJumping && Input.GetButtonDown ("B" )) ||
		    (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed < -12) && Input.GetButtonDown ("A" )) ||
		    (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed < -12) && Input.GetButtonDown ("B"))) {
			doubleJumpRequested = true;
		}

		// Touches on the right half of the screen act like the buttons. A new touch requests a
		// double jump; in the stone form, a held touch during a double jump arms an air smash,
		// which the next new touch fires.
		if (Input.touchCount > 0) {
			for(int i = 0; i < Input.touchCount; i++) {
				if(Input.touches[i].position.x >= Screen.width / 2) {
					if((jump.jumping && Input.touches[i].phase == TouchPhase.Began && !jump.doubleJumping) || (!controller.isGrounded && Input.touches[i].phase == TouchPhase.Began && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed < -12))) {
						doubleJumpRequested = true;
					}
					if(stoneapple.activeSelf) {
						if(jump.doubleJumping && Input.touches[i].phase == TouchPhase.Stationary && !jump.airSmashing) {
							jump.canAirSmash = true;
						}

						if(jump.canAirSmash && Input.touches[i].phase == TouchPhase.Began && !IsTouchingCeiling()) {
							jump.airSmashing = true;
							jump.canAirSmash = false;
						}
					}
				}
			}
		}

		// The request becomes a double jump only while the player has control.
		if (doubleJumpRequested) {
			Debug.Log("Can Double Jump");
			jump.canDoubleJump = canControl;
			doubleJumpRequested = false;
		}

		// Not taken while touching a ceiling; canDoubleJump then stays set, so the double jump is
		// tried again next frame.
		if (jump.canDoubleJump && !IsTouchingCeiling()) {
			jump.doubleJumping = true;

			if (redapple.activeSelf)
				GetComponent<AudioSource>().PlayOneShot (doubleJumpSound);
			else
				GetComponent<AudioSource>().PlayOneShot (tombStoneJump2);
		movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.doubleJumpHeight);
		jump.canDoubleJump = false;
		}



		// Button form of the air smash: releasing A or B during a double jump arms it, and
		// pressing again fires it unless the character is touching a ceiling.
		if (stoneapple.activeSelf) {
			if ((jump.doubleJumping && Input.GetButtonUp ("A" ) && !jump.airSmashing) || (jump.doubleJumping && Input.GetButtonUp ("B" ) && !jump.airSmashing)) {
				jump.canAirSmash = true;
			}

			if ((jump.canAirSmash && Input.GetButtonDown ("A" ) && !IsTouchingCeiling()) || (jump.canAirSmash && Input.GetButtonDown ("B" ) && !IsTouchingCeiling())) {
				jump.airSmashing = true;
				jump.canAirSmash = false;
			}
		}
		
		// Apply gravity
		if (controller.isGrounded)
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		else
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		
		// Make sure we don't fall any faster than maxFallSpeed. 
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	/// <summary>
	/// v = sqrt(2 g h). For example, a height of 5 with gravity 20 gives sqrt(200), about 14.1
	/// upward.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed  ( float targetJumpHeight  )	{
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}
	
	/// <summary>
	/// Called through SendMessage from ApplyJumping and SuperJump. Setting lastButtonTime to -10
	/// uses up the buffered press.
	/// </summary>
	public virtual void  DidJump  (){
		if (redapple.activeSelf)
			GetComponent<AudioSource>().PlayOneShot(jumpSound);
		else
			GetComponent<AudioSource>().PlayOneShot(tombStoneJump1);

		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}

	/// <summary>
	/// Jump presses are recorded before the movement steps so ApplyJumping sees them in the same
	/// frame.
	/// </summary>
	public virtual void Update (){

		if (stoneapple.activeSelf && changeApple) {
			enemyDestroyPlayer.red = false;
			enemyDestroyPlayer.stone = true;
			appleLife.red = false;
			appleLife.stone = true;
			redStoneAnimation.red = false;
			redStoneAnimation.stone = true;
			keyStone.stone = true;
			keyStone.red = false;
			changeApple = false;
		}

		// The press timestamp is recorded only while not jumping; ApplyJumping uses it as a short
		// buffer.
		if ((!jump.jumping && Input.GetButtonDown ("A" ) && canControl) || (!jump.jumping && Input.GetButtonDown ("B" ) && canControl )) {
			jump.lastButtonTime = Time.time;
		}

		// A new touch on the right half of the screen records a jump press just like the buttons
		// do.
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches)

			if (touch.position.x > Screen.width / 2)	{
				for ( int i = 0; i < Input.touchCount; i++)
				{
					if(!jump.jumping && Input.GetTouch(i).phase == TouchPhase.Began) {
						if(Input.GetTouch(i).position.x > Screen.width / 2 && canControl) {
							jump.lastButtonTime = Time.time;
						}
					}
				}
			}
		}
		
		// Gravity runs before jumping, so a jump's upward speed is not reduced until the next
		// frame.
		UpdateSmoothedMovementDirection();

		// Apply gravity
	 	ApplyGravity ();
		
		// Apply jumping logic
		ApplyJumping ();
		
		// Calculate actual motion
		//
		if (activePlatform != null) {
			// Moves the character by the distance the remembered platform point travelled, and
			// stores that distance per second as the platform velocity.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint (activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / (Time.deltaTime);
		} else {
			lastPlatformVelocity = Vector3.zero;
		}
		 
		// Cleared before Move, so only a platform that this frame's move touches is kept;
		// OnControllerColliderHit sets it again.
		activePlatform = null;

		
		// Save lastPosition for velocity calculation.
		Vector3 lastPosition = transform.position;
		
		// We always want the movement to be framerate independent.  Multiplying by Time.deltaTime does this.
		Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3 (0,movement.verticalSpeed, 0) + movement.inAirVelocity;
		// The speeds are per second, so scaling by deltaTime gives this frame's displacement.
		currentMovementOffset *= Time.deltaTime;

		// Finally calculate a new position for the character and calculate the velocity from it.
		if (!jump.airSmashing)
			movement.collisionFlags = controller.Move (currentMovementOffset);

		// An air smash drops the character by a huge downward move (10000 per second) in one
		// frame, then applies the normal offset. Hits from the drop happen during Move while
		// airSmashing is still set, and the smash ends in this same frame.
		if (jump.airSmashing){
			GetComponent<AudioSource>().PlayOneShot (tombStoneSmash);
			canControl = false;
			controller.Move (Vector3.down * 10000 * Time.deltaTime);
			jump.airSmashing = false;
			canControl = true;
			movement.collisionFlags = controller.Move(currentMovementOffset);
		}


		// Measured after the platform carry, so the velocity holds only the character's own
		// motion.
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;

		// Saves the platform points for the carry on the next frame.
		if (activePlatform != null) {
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint (transform.position);
		}

		// On landing from a jump, every jump and smash flag is reset and the landing sound plays.
		if (controller.isGrounded){
			movement.inAirVelocity = Vector3.zero;
			if (jump. jumping ||jump.doubleJumping){
				GetComponent<AudioSource>().PlayOneShot (hitGround);

				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				jump.airSmashing = false;
				jump.canAirSmash = false;
				doubleJumpRequested = false;
				SendMessage ("DidLand", SendMessageOptions.DontRequireReceiver);
				
				// Recalculate the speed direction and magnitude at landing.
				Vector3 currentVelocity = (movement.direction * movement.speed + movement.inAirVelocity);
				
				if  (currentVelocity.sqrMagnitude <= 0.01f)
					// Landing, but we dont move at all
					// keep momentum.
					return;
				
				// Otherwise the character keeps moving along the combined velocity, with speed
				// reset to 6.
				movement.direction = currentVelocity.normalized;
				movement.speed = 6;
			}
		}
	}
	
	/// <summary>
	/// Launch for other objects to call. Clearing the flags drops any stale ceiling contact, and
	/// clearing doubleJumping lets a double jump follow.
	/// </summary>
	public virtual void SuperJump  (float height)	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		 
		movement.collisionFlags = CollisionFlags.None;
		jump.doubleJumping = false;
		SendMessage ("DidJump", SendMessageOptions.DontRequireReceiver);
	}

	
	/// <summary>
	/// Same as above, but it also replaces the in-air velocity with jumpVelocity.
	/// </summary>
	public virtual void  SuperJump  ( float height  ,   Vector3 jumpVelocity  )	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.inAirVelocity = jumpVelocity;
		
		movement.collisionFlags = CollisionFlags.None;
		jump.doubleJumping = false;
		SendMessage ("DidJump", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Handles each hit from Move: smashing, enemies, the finish, the powerup, the platform to
	/// ride, pushing, and the jump height.
	/// </summary>
	public virtual IEnumerator  OnControllerColliderHit  (ControllerColliderHit hit)	{

		// Objects tagged shake are destroyed only during an air smash. Without bonusCrateSmash,
		// the handler stops here and skips the later checks for this hit.
		if (jump.airSmashing && hit.gameObject.tag == "shake") {
			Destroy (hit.gameObject);
			GetComponent<AudioSource>().PlayOneShot (destroyCrateSound);
			Instantiate(woodParticle, hit.gameObject.transform.position, woodParticle.transform.rotation);

			if (bonusCrateSmash) {
				(GetComponent(typeof(BonusCrateSmash)) as BonusCrateSmash).counter += 1;
				(GetComponent(typeof(BonusCrateSmash)) as BonusCrateSmash).canDisplay = true;
			} else {
				yield break;
			}
		} 

		// Turns the enemy damage component off for one second after an enemy is smashed.
		if (jump.airSmashing && hit.gameObject.tag == "EnemyWorm" && hit.gameObject != null) {
			(GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = false;
			yield return new WaitForSeconds (1);
			(GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = true;
		}

		// Collision with the finish is ignored, then after two seconds control, the animation and
		// this component are turned off.
		if ( hit.gameObject.tag == "Finish") {
			Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
			yield return new WaitForSeconds(2);
			canControl = false;
			redStoneAnimation.enabled = false;
			yield return new WaitForSeconds (0.0001f);
			this.enabled = false;
		}

		// The powerup switches to the stone form, swaps the music and lowers this object's volume.
		if ( hit.gameObject == powerup) {
			GetComponent<AudioSource>().PlayOneShot (powerupBoost);
			redapple.SetActive(false);
			stoneapple.SetActive(true);
			powerup.SetActive(false);
			gameMusic.GetComponent<AudioSource>().clip = stoneSong;
			gameMusic.GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().volume = 0.6f;
		}
		
		//* Push Activity ( Lean using body to cause physical reaction )

		//record the latest platform the character is touching

		if (hit.moveDirection.y > 0.01f)
			yield break;

		// A downward move onto a surface whose normal points almost straight up makes that object
		// the platform to ride.
		if (hit.moveDirection.y < -0.9f)
			if (hit.normal.y > 0.9f)
				activePlatform = hit.collider.transform;

		if (hit.gameObject.tag == "iceblock") {

		Rigidbody body = hit.collider.attachedRigidbody;

		// no rigidbody
		if ( body == null || body.isKinematic )
			yield break;

		// For example, layer 8 gives a mask of 256; the body is pushed only if that bit is set in
		// pushLayers.
		int bodyLayerMask = 1 << body.gameObject.layer;
		if ( (bodyLayerMask & pushLayers.value) == 0 )
			yield break;


		
		// Calculate push direction from move direction,
		// we only push objects to the sides never up and down
		if (hit.moveDirection.y < -0.3f)
			yield break;

		// The push keeps only the horizontal part of the move.
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		
		// If you know how fast your character is trying to move,
		// then you can also multiply the push velocity by that.

		if (redapple.activeSelf)
			body.velocity = pushDir * LightpushPower;

		// The stone form pushes with HeavypushPower and plays the kick sound.
		if (stoneapple.activeSelf) {
			GetComponent<AudioSource>().PlayOneShot (tombStoneKick);
			body.velocity = pushDir * HeavypushPower;
		}
	}

		// Pushed like the ice block, but without the layer check.
		if (hit.gameObject.tag == "tntcrate") {

		Rigidbody body = hit.collider.attachedRigidbody;
		
		// no rigidbody
		if ( body == null || body.isKinematic )
			yield break;

		
		
		// Calculate push direction from move direction,
		// we only push objects to the sides never up and down
		if (hit.moveDirection.y < -0.3f)
			yield break;
		
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		
		// If you know how fast your character is trying to move,
		// then you can also multiply the push velocity by that.
		
		if (redapple.activeSelf)
			body.velocity = pushDir * LightpushPower;
		
		if (stoneapple.activeSelf) {
			GetComponent<AudioSource>().PlayOneShot (tombStoneKick);
			body.velocity = pushDir * HeavypushPower;
		}
	}
		// Hits that get this far set the jump height: 40 on a jump pad, otherwise 5, so touching
		// anything else restores the normal height.
		if (hit.gameObject.tag == "jumpPad")
			jump.height = 40;
		else
			jump.height = 5;

	}
	
	//* Public Functions
	
	public virtual float  GetSpeed  (){
		return movement.speed;
	}
	
	public virtual  Vector3  GetVelocity  (){
		return movement.velocity;
	}
	
	public virtual  bool  IsMoving  (){
		return movement.isMoving;
	}
	
	public virtual  bool  IsJumping  (){
		return jump.jumping;
	}

	public virtual bool IsDoubleJumping() {
		return jump.doubleJumping;
	}

	public virtual bool canDoubleJump() {
		return jump.canDoubleJump;
	}
	
	/// <summary>
	/// Reads the flags from the last Move that stored them.
	/// </summary>
	public virtual bool  IsTouchingCeiling  (){
		return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
	}
	
	public virtual Vector3  GetDirection  (){
		return movement.direction;
	}
	
	public virtual float  GetHangTime  (){
		return movement.hangTime;
	}
	
	public virtual void  Reset  (){
		gameObject.tag = "Player";
	}

	public virtual void  SetControllable  ( bool controllable  ){
		canControl = controllable;
	}

	public virtual void Main () {}
}
