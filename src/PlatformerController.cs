/*
 * Moves a CharacterController character on a side-scrolling plane. The character switches from a
 * red form to a yellow form when it touches a powerup. Each Update reads keyboard or touch input
 * and then calls three steps in order: UpdateSmoothedMovementDirection sets facing and horizontal
 * speed, ApplyGravity handles double-jump requests and gravity, and ApplyJumping starts a ground
 * jump from a recently recorded press. The character is then carried by any platform it stood on
 * and moved with controller.Move. The movement and jump objects hold the state these methods
 * share, and DidJump is reached through SendMessage. Collision callbacks swap forms, change jump
 * height, push rigidbodies and record platforms, and leaving levelBounds starts the fall-death
 * sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlatformerController : MonoBehaviour
{

    /// <summary>
    /// Where SpawnPoint places the character; Awake calls SpawnPoint, so this must be assigned
    /// before Awake runs.
    /// </summary>
    public Transform spawnPoint;
    /// <summary>
    /// Set by a button or touch press in ApplyGravity; it is consumed in that same call or cleared
    /// on landing.
    /// </summary>
    bool doubleJumpRequested;


    /// <summary>
    /// While false, horizontal input is zeroed, jump presses are not recorded and a double-jump
    /// request grants nothing.
    /// </summary>
    public bool canControl = true;

    //Apple Sounds
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    public AudioClip hitGround;

    //Powerup
    public AudioClip speedBoost;
    public AudioClip yellowSong;
    public GameObject gameMusic;

    //LevelBounds
    public GameObject levelBounds;

    //FallDeath
    public AudioClip appleFalling;
    /// <summary>
    /// Makes the falling sound play at most once; FallToDeath clears it and nothing in this class
    /// sets it back.
    /// </summary>
    public bool canPlayDeath = true;

	//Jump
	public AudioClip yellowJump;
	public AudioClip yellowDoubleJump;

	//Mobile
	public GUITexture left;
	public GUITexture right;

    public PlatformerControllerMovement movement;
    public PlatformerControllerJumping jump;

    // We will keep track of the character's position, so that we can move it.
    // We make it a private variable so that it won't be exposed to the Inspector.
    private CharacterController controller;
    /// <summary>
    /// The transform the character stood on, recorded by OnControllerColliderHit during Move and
    /// cleared each Update after its motion is applied.
    /// </summary>
    private Transform activePlatform;
    /// <summary>
    /// The character's position in the platform's local space, saved after the move so the next
    /// frame can see where that point has gone.
    /// </summary>
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    /// <summary>
    /// Platform displacement per second for this frame, zero when there is no platform.
    /// </summary>
    private Vector3 lastPlatformVelocity;
    /// <summary>
    /// The activeSelf of these two objects decides which form's speed and sounds are used.
    /// </summary>
    GameObject yellowapple;
    GameObject redapple;
    GameObject powerup;
    AppleLife_Yellow appleLife;
    Platformer_EnemyDestroyPlayer enemyDestroyPlayer;
    RedYellowAnimation redYellowAnimation;
    KeyCage_Yellow keyYellow;
    CameraTargetAttributes cameraAttributes;
    /// <summary>
    /// Lets Update push the yellow flags into the other components only once, on the first frame
    /// the yellow object is active.
    /// </summary>
    bool changeApple = true;

    /// <summary>
    /// Push strength, used only for rigidbodies tagged iceblock; the pushLayers default of -1 sets
    /// every bit, so all layers pass.
    /// </summary>
    public float LightpushPower = 5.0f;
    public LayerMask pushLayers = -1;

    /// <summary>
    /// The finds must run before the yellow object is deactivated, because FindWithTag only returns
    /// active objects; the character then starts in red form.
    /// </summary>
    public virtual void Awake()
    {
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        SpawnPoint();
        powerup = GameObject.FindWithTag("Powerup");
        yellowapple = GameObject.FindWithTag("Player2");
        redapple = GameObject.FindWithTag("Player");

        yellowapple.SetActive(false);
        redapple.SetActive(true);
    }

    public virtual void Start()
    {
        // Start runs after every Awake, so the arrow textures and sibling components are looked up
        // here.
        left = GameObject.FindWithTag("leftArrow").GetComponent(typeof(GUITexture)) as GUITexture;
        right = GameObject.FindWithTag("rightArrow").GetComponent(typeof(GUITexture)) as GUITexture;


        appleLife = GetComponent(typeof(AppleLife_Yellow)) as AppleLife_Yellow;
        enemyDestroyPlayer = GetComponent(typeof(Platformer_EnemyDestroyPlayer)) as Platformer_EnemyDestroyPlayer;
        redYellowAnimation = GetComponent(typeof(RedYellowAnimation)) as RedYellowAnimation;
        keyYellow = GetComponent(typeof(KeyCage_Yellow)) as KeyCage_Yellow;
        cameraAttributes = GetComponent(typeof(CameraTargetAttributes)) as CameraTargetAttributes;

    }

    /// <summary>
    /// Zeroes vertical and horizontal speed before moving the character; direction and
    /// inAirVelocity are kept.
    /// </summary>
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
    /// Stops the music and destroys levelBounds, so later trigger exits no longer match it. It then
    /// removes control, turns the character toward the camera, waits one second, and sets life to 1
    /// before starting the health coroutine.
    /// </summary>
    public virtual IEnumerator FallToDeath()
    {
        gameMusic.SetActive(false);
        Destroy(levelBounds);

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

    /// <summary>
    /// Starts the same health coroutine and counts one hit on the enemy component.
    /// </summary>
    public virtual void OnDeath()
    {
        StartCoroutine(appleLife.Health());
        enemyDestroyPlayer.hitCount++;
    }

    /// <summary>
    /// Color is a struct, so it is copied, changed and assigned back; setting texture.color.a
    /// directly would not compile.
    /// </summary>
    private void SetAlpha(GUITexture texture, float alpha)
    {
        Color color = texture.color;
        color.a = alpha;
        texture.color = color;
    }

	/// <summary>
	/// Merges the raw Horizontal axis with the touch arrows into inputX. It then sets facing,
	/// direction and camera look-ahead, eases speed toward the active form's target, and
	/// accumulates hang time and in-air acceleration.
	/// </summary>
	public virtual void UpdateSmoothedMovementDirection()
	{

		float inputX = Input.GetAxisRaw("Horizontal");
        if (!canControl)
            inputX = 0;
        movement.isMoving = Mathf.Abs(inputX) > 0.1f || Mathf.Abs(inputX) < -0.1f;
        
        // With no touches, both arrows dim to 0.2.
        if (Input.touchCount == 0)
        {
            	SetAlpha(left, 0.2f);
				SetAlpha(right, 0.2f);
        }
		if(Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				for (int i = 0; i < Input.touchCount; i++) {
					// Only touches that are still active can set inputX, and only while
					// controllable; each touch overwrites it, so the last one processed wins.
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && canControl) {

						if (left.HitTest (touch.position)) {
							inputX = -1;
							SetAlpha(left, 1);
						} else {
							SetAlpha(left, 0.2f);
						}

						// Right is tested after left, so a touch on both arrows ends with inputX = 1.
						if (right.HitTest (touch.position)) {
							inputX = 1;
							SetAlpha(right, 1);
						} else {
							SetAlpha(right, 0.2f);
						}


					}
					// A lifted or cancelled touch clears isMoving, but the sign checks below set
					// it again whenever inputX is still past 0.1.
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						movement.isMoving = false;
					}

				}
			}
		}

        #region left arrow input first person left
        // For example, inputX -1 gives direction (-1,0,0), a yaw of 270 and zero look-ahead.
        if (inputX < -0.1f)
        {
            movement.direction = new Vector3(inputX, 0, 0);
            transform.eulerAngles = new Vector3(0, 270, 0);
            movement.isMoving = true;
            cameraAttributes.maxLookAhead = new Vector2(0, 0);
   
        }
        #endregion

        #region Right arrow input first person left
        // For example, inputX 1 gives direction (1,0,0), a yaw of 90 and a look-ahead of (-10,0).
        if (inputX > 0.1f)
        {
            movement.direction = new Vector3(inputX, 0, 0);
            transform.eulerAngles = new Vector3(0, 90, 0);
            movement.isMoving = true;
            cameraAttributes.maxLookAhead = new Vector2(-10, 0);
        }
        #endregion

        // The Lerp factor per frame: a speedSmoothing of 5 at a deltaTime of 0.02 gives 0.1, so
        // speed closes 10% of the gap each frame.
        float smooth = movement.speedSmoothing * Time.deltaTime;
        // Input magnitude is capped at 1 and scaled by walkSpeed; with a walkSpeed of 15, full
        // input targets 15 and half input targets 7.5.
        float targetSpeed = Mathf.Min(Mathf.Abs(inputX), 1.0f);
        targetSpeed *= movement.walkSpeed;
        float targetSpeedYellow = Mathf.Min(Mathf.Abs(inputX), 1.0f);
        targetSpeedYellow *= movement.yellowSpeed;
        // Only the active form's target is applied; if neither form is active, speed is left
        // unchanged.
        if (redapple.activeSelf)               
		   movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smooth);

        if (controller.isGrounded)
            movement.hangTime = 0;

		if(yellowapple.activeSelf)
			movement.speed = Mathf.Lerp(movement.speed, targetSpeedYellow, smooth);
        if (controller.isGrounded)
            movement.hangTime = 0;

        // Update hangTime: it adds up the time in the air and is reset on the ground.
        if (!controller.isGrounded)
            movement.hangTime += Time.deltaTime;

        // inAirVelocity is zeroed in Update whenever the character is grounded, so this
        // acceleration builds up only in the air.
        if (movement.isMoving)
            movement.inAirVelocity += new Vector3(Mathf.Sign(inputX), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
    }

    /// <summary>
    /// Pins z to 0 so collisions cannot push the character off its plane.
    /// </summary>
    public virtual void FixedUpdate()
    {
        Vector3 pos = transform.position;
        pos.z = 0;
        transform.position = pos;
    }

    // Apply jumping logic
    public virtual void ApplyJumping()
    {
        // Prevent jumping too fast after each other
        if (jump.lastTime + jump.repeatTime > Time.time)
            return;

        // Update records the press time in lastButtonTime, and the jump fires only within
        // jump.timeout seconds of it, so a press just before landing still jumps.
        if (controller.isGrounded && jump.enabled && Time.time < jump.lastButtonTime + jump.timeout)
        {
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
            movement.inAirVelocity = Vector3.zero;
            // SendMessage reaches this class's DidJump, which sets jumping and spends the buffered
            // press.
            SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void ApplyGravity()
    {
        #region Double Jump Condition

        // The apex is reached once vertical speed drops to zero during a jump.
        if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }
        // A press of A or B requests a double jump in two cases: during a jump that has not yet
        // doubled, or when falling faster than 12 without having jumped, as after walking off an
        // edge.
        if( jump.jumping && !jump.doubleJumping && Input.GetButtonDown ("A")
			||(jump.jumping && !jump.doubleJumping && Input.GetButtonDown ("B"))
			|| ((!controller.isGrounded && !jump.jumping && !jump.doubleJumping && (movement.verticalSpeed < -12f) && Input.GetButtonDown ("A"))
			|| (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && (movement.verticalSpeed < -12f) && Input.GetButtonDown ("B"))))
			doubleJumpRequested = true;

		if (Input.touchCount > 0) 
		{
			foreach (Touch touch in Input.touches) 
			{
				// The right half of the screen acts as the jump button; only touches in their
				// Began phase count.
				if (touch.position.x >= Screen.width / 2)
				{
					if( jump.jumping && touch.phase == TouchPhase.Began && !jump.doubleJumping ||
						(!controller.isGrounded && touch.phase == TouchPhase.Began && !jump.jumping && !jump.doubleJumping && (movement.verticalSpeed < -12f)))
						doubleJumpRequested = true;
				}
			}
		}


        // doubleJumpRequested is a one-frame request. It is consumed here and turned into
        // jump.canDoubleJump while the player has control.
        if (doubleJumpRequested)
        {
			Debug.Log ("Can Double Jump");
            jump.canDoubleJump = canControl;
			doubleJumpRequested = false;
        }

        #endregion

        #region Double Jump Action
        // The double jump is held back while the last Move reported a ceiling hit; canDoubleJump
        // stays set and is tried again next frame.
        if (jump.canDoubleJump && !IsTouchingCeiling())
        {
            jump.doubleJumping = true;
            if(redapple.activeSelf)
                GetComponent<AudioSource>().PlayOneShot(doubleJumpSound);
            else
				GetComponent<AudioSource>().PlayOneShot(yellowDoubleJump);
            // The double jump replaces vertical speed rather than adding to it, so it gives the
            // same lift however fast the character was falling.
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;
        }
        #endregion

        if (controller.isGrounded)
		{
			// On the ground, a small downward speed each frame keeps the controller pressed down
			// so that isGrounded stays true.
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		}
        else
        {
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;
        }
        // Caps falling speed; with a maxFallSpeed of 20, verticalSpeed never goes below -20.
        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }

    // HEIGHT is assumed so that the minimum speed over the interval can be calculated
    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        // Uses v = sqrt(2gh); a height of 5 and a gravity of 60 give sqrt(600), about 24.5.
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }

    public virtual void DidJump()
    {
        // A spatialBlend of 0 plays the source as 2D sound.
        GetComponent<AudioSource>().spatialBlend = 0;
		if(redapple.activeSelf)
        	GetComponent<AudioSource>().PlayOneShot(jumpSound);
		else {
			GetComponent<AudioSource>().PlayOneShot(yellowJump);
			// The volume stays at 0.4 afterwards; nothing here restores it.
			GetComponent<AudioSource>().volume = 0.4f;
		}
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        // Moves the press time far into the past so the same buffered press cannot trigger
        // ApplyJumping again.
        jump.lastButtonTime = -10;
    }

    /// <summary>
    /// Runs in this order: apply the form-switch flags, record jump presses, take horizontal input,
    /// apply gravity and double jump, start a ground jump, carry the character with its platform,
    /// move it, record the platform, then handle landing.
    /// </summary>
    public virtual void Update()
    {
        if (yellowapple.activeSelf && changeApple)
        {
            enemyDestroyPlayer.red = false;
            enemyDestroyPlayer.yellow = true;
            appleLife.red = false;
            appleLife.yellow = true;
            redYellowAnimation.red = false;
            redYellowAnimation.yellow = true;
            keyYellow.yellow = true;
            keyYellow.red = false;
            changeApple = false;
        }


        // A press is recorded only while the character is not already jumping and is controllable.
        if ((!jump.jumping && Input.GetButtonDown ("A") && canControl)
			||(!jump.jumping && Input.GetButtonDown ("B") && canControl))
            jump.lastButtonTime = Time.time;

        // Moble controls
		if (Input.touchCount > 0) 
		{
			foreach (Touch touch in Input.touches) {
			if (touch.position.x > Screen.width / 2) {
					for (int i = 0; i < Input.touchCount; i++) {
						if (!jump.jumping) {
							// Any touch that begins on the right half while the character is not
							// jumping records a press.
							if (Input.GetTouch(i).phase == TouchPhase.Began) {
								if(Input.GetTouch(i).position.x > Screen.width / 2 && canControl)
								jump.lastButtonTime = Time.time;
							}
						}
					}
				}
			}
		}
        // ApplyGravity runs before ApplyJumping so that the grounded downward speed does not
        // overwrite a new jump speed in the same frame.
        UpdateSmoothedMovementDirection();

        // Apply gravity
        ApplyGravity();

        // Apply jumping logic
        ApplyJumping();

        // Calculate actual motion
        if (activePlatform != null)
        {
            // The saved local point, transformed again, minus the saved world point gives the
            // platform's motion; if the platform moved 0.5 right, the character moves 0.5 right
            // too.
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            transform.position = transform.position + moveDistance;
            lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
        }
        else
        {
            lastPlatformVelocity = Vector3.zero;
        }
        // Cleared here so a platform counts only if this frame's Move hits it again.
        activePlatform = null;

        Vector3 oldPosition = transform.position;
        // The total velocity is facing times speed, plus vertical speed, plus in-air velocity.
        Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;

        // We always want the movement to be framerate independent. Multiplying by Time.deltaTime does this.
        currentMovementOffset *= Time.deltaTime;

        // Move our character!
        movement.collisionFlags = controller.Move(currentMovementOffset);

        // Calculate the velocity based on the current and previous position.
        // This means our velocity will only be the amount the character actually moved as a result of collisions.
        movement.velocity = (transform.position - oldPosition) / Time.deltaTime;

        // Moving platform support
        if (activePlatform != null)
        {
            // Reached only when a hit during this Move recorded a platform.
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }

        if (controller.isGrounded)
        {
            movement.inAirVelocity = Vector3.zero;
            // Landing effects run only when the character was in a jump or double jump.
            if (jump.jumping||jump.doubleJumping)
            {
                GetComponent<AudioSource>().PlayOneShot(hitGround);
                jump.jumping = false;
                jump.doubleJumping = false;
                jump.canDoubleJump = false;
				doubleJumpRequested = false;
                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);


                // inAirVelocity was just zeroed, so the landing keeps the walking heading. Near-zero
                // speeds leave the direction unchanged.
                Vector3 airVelocity = movement.direction * movement.speed + movement.inAirVelocity;
                if (airVelocity.sqrMagnitude > 0.01f)
                    movement.direction = airVelocity.normalized;
            }
        }
    }

    /// <summary>
    /// Launches the character from outside input. Clearing collisionFlags stops IsTouchingCeiling
    /// from blocking a double jump, and clearing doubleJumping allows a double jump again.
    /// </summary>
    public virtual void SuperJump(float height)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.collisionFlags = 0;
        jump.doubleJumping = false;
        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Same as the one-argument SuperJump, but also sets inAirVelocity so the launch carries the
    /// character sideways.
    /// </summary>
    public virtual void SuperJump(float height, Vector3 jumpVelocity)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.inAirVelocity = jumpVelocity;
        movement.collisionFlags = 0;
        jump.doubleJumping = false;
        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }

    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Finish")
        {
            // A Finish hit makes the character pass through that collider, then waits two seconds
            // before disabling the animation and this controller.
            Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
            yield return new WaitForSeconds(2);
            (GetComponent(typeof(RedYellowAnimation)) as RedYellowAnimation).enabled = false;
            enabled = false;
        }
        // The powerup switches to yellow form, widens the camera distance to 40 and swaps the
        // music; Update then sets the yellow flags once.
        if (hit.gameObject == powerup)
        {
            (Camera.main.GetComponent(typeof(YellowCameraScrolling)) as YellowCameraScrolling).distance = 40;
            GetComponent<AudioSource>().PlayOneShot(speedBoost);
            redapple.SetActive(false);
            yellowapple.SetActive(true);
            powerup.SetActive(false);
            gameMusic.GetComponent<AudioSource>().clip = yellowSong;
			gameMusic.GetComponent<AudioSource>().Play();
			gameMusic.GetComponent<AudioSource>().volume = 0.4f;
        }

        // Upward hits such as a ceiling end processing here, so jump height and boost are not
        // touched by them.
        if (hit.moveDirection.y > 0.01f)
            yield break;
        // Make sure we are really standing on a straight platform
        // Not on the underside of one and not falling down from it either!
        if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
            activePlatform = hit.collider.transform;

        if (hit.gameObject.tag == "iceblock")
        {
            Rigidbody body = hit.collider.attachedRigidbody;
            // no rigidbody
            if (body == null || body.isKinematic)
                yield break;

            // Only push objects on the push layers
            int bodyLayerMask = 1 << body.gameObject.layer;
            if ((bodyLayerMask & pushLayers.value) == 0)
                yield break;

            // We dont want to push objects below us
            if (hit.moveDirection.y < -0.3)
                yield break;

            // Calculate push direction from move direction,
            // we only push objects to the sides never up and down
            Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

            // Apply the push
            body.velocity = pushDir * LightpushPower;
        }

        // Every hit that is not upward resets jump height: 40 on a jumpPad and 5 otherwise. Ground
        // contact each frame therefore restores 5, and a height of 40 gives a launch speed of
        // about 69.3 when gravity is 60.
        if(hit.gameObject.tag == "jumpPad")
            jump.height = 40;
        else
            jump.height = 5;

        // currentBoostSpeed acts as a timer that grows by deltaTime on each boost hit, setting
        // speed to 120 until it reaches maxBoostSpeed; after that every hit forces speed to 40.
        // Speed still eases toward the input target each frame.
        if (hit.gameObject.tag == "boost" && movement.currentBoostSpeed < movement.maxBoostSpeed)
        {
            movement.currentBoostSpeed += Time.deltaTime;
            movement.speed = 120;
            GetComponent<AudioSource>().PlayOneShot(speedBoost);
        }

        if (movement.currentBoostSpeed >= movement.maxBoostSpeed)
            movement.speed = 40;
    }

    // Various accessors needed for greater control over character

    // Return the current movement speed.

    public float GetSpeed()
    {
        return movement.speed;
    }

    public Vector3 GetVelocity()
    {
        return movement.velocity;
    }

    public bool IsMoving()
    {
        return movement.isMoving;
    }

    public bool IsJumping()
    {
        return jump.jumping;
    }

    public bool IsTouchingCeiling()
    {
        // Reads the Above flag from the last Move or SuperJump.
        return (movement.collisionFlags & CollisionFlags.Above) != 0;
    }

    public Vector3 GetDirection()
    {
        return movement.direction;
    }

    public float GetHangTime()
    {
        return movement.hangTime;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so the object is
    /// tagged Player.
    /// </summary>
    public virtual void Reset()
    {
        tag = "Player";
    }

    public void SetControllable(bool controllable)
    {
        canControl = controllable;
    }
}

/// <summary>
/// Holds movement tuning values together with per-frame runtime state; the NonSerialized fields are
/// not saved or shown in the inspector.
/// </summary>
[System.Serializable]
public class RedControllerMovement
{
    // The speed when walking
	public float walkSpeed = 15.0f;

    /// <summary>
    /// Added per second, with the sign of the input, to inAirVelocity while the character is
    /// moving.
    /// </summary>
    public float inAirControlAcceleration = 1.0f;

    // The gravity for the character
    public float gravity = 60.0f;
    /// <summary>
    /// The magnitude of the most negative vertical speed allowed.
    /// </summary>
    public float maxFallSpeed = 20.0f;

    // For the next variables, System.NonSerialized tells Unity to not serialize the variable or show it in the inspector view.
    // Very handy for organization!

    // The current move direction in x-z
    [System.NonSerialized]
    public Vector3 direction = Vector3.zero;
    // The current vertical speed
    [System.NonSerialized]
    public float verticalSpeed = 0.0f;
    // The current x-z move speed
    [System.NonSerialized]
    public float speed = 0.0f;

    /// <summary>
    /// True while horizontal input is past 0.1 in either direction.
    /// </summary>
    [System.NonSerialized]
    public bool isMoving;
    // The last collision flags returned from controller.Move
    [System.NonSerialized]
    public CollisionFlags collisionFlags;
    /// <summary>
    /// The fraction per second by which speed closes on its target.
    /// </summary>
    public float speedSmoothing = 5.0f;
    public float rotationSmoothing = 5.0f;

    // We will contain all the velocity information within 'velocity' which we will pass around
    [System.NonSerialized]
    public Vector3 velocity;
    /// <summary>
    /// Extra velocity built up in the air or given by SuperJump; it is zeroed on the ground.
    /// </summary>
    [System.NonSerialized]
    public Vector3 inAirVelocity = Vector3.zero;
    // This is used to keep track of air time to calculate the time-dependent effects of hang time
    [System.NonSerialized]
    public float hangTime;
}
