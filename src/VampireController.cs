/*
 * Drives a CharacterController player along the x axis in a side-scroller with a red form and a
 * vampire form. Each Update records jump presses, then calls UpdateSmoothedMovementDirection,
 * ApplyGravity and ApplyJumping in that order. It then carries the player with any platform stood
 * on, moves by direction times speed plus vertical and in-air velocity, and clears jump state on
 * landing. The movement and jump objects hold the state these methods share.
 * OnControllerColliderHit, called during Move, picks the next platform and handles the powerup,
 * blood, jump pads and the finish.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tuning values are set in the Inspector, while the NonSerialized fields are runtime state that
/// starts from these defaults on each play.
/// </summary>
[System.Serializable]
public class VampireControllerMovement {
    public float walkSpeed = 15f;
    /// <summary>
    /// Scales the sideways push added to inAirVelocity on each frame while isMoving is set.
    /// </summary>
    public float inAirControlAcceleration = 1f;
    /// <summary>
    /// Units per second squared; with height 5 a jump starts at sqrt(2·5·60) ≈ 24.5 units/s.
    /// </summary>
    public float gravity = 60f;
    /// <summary>
    /// Lower bound on verticalSpeed, applied last in ApplyGravity; upward speed has no bound.
    /// </summary>
    public float maxFallSpeed = 20f;
    /// <summary>
    /// Per-second rate used to lerp speed toward its target in UpdateSmoothedMovementDirection.
    /// </summary>
    public float speedSmoothing = 5f;
    public float rotationSmoothing = 10f;

  [System.NonSerialized]
  public Vector3 direction = Vector3.zero;
  [System.NonSerialized]
  public float verticalSpeed = 0f;
  [System.NonSerialized]
  public float speed = 0f;
  [System.NonSerialized]
  public bool  isMoving = false;
  [System.NonSerialized]
  public CollisionFlags collisionFlags;
  [System.NonSerialized]
  public Vector3 velocity;
  [System.NonSerialized]
  public Vector3 inAirVelocity = Vector3.zero;
  [System.NonSerialized]
  public float hangTime = 0f;
}

/// <summary>
/// Jump, double-jump and flight settings and state; height is overwritten with 40 or 5 by every
/// controller hit.
/// </summary>
[System.Serializable]
public class VampireControllerJumping {
    public bool enabled = true;
    public float height = 5f;
    public float doubleJumpHeight = 5f;
    /// <summary>
    /// Seconds of flight allowed between landings or blood pickups; currentFlyTime counts up toward
    /// it.
    /// </summary>
    public float maxFlyTime = 5f;
    public float currentFlyTime = 0f;
    public float flyingSpeed = 1f;

    /// <summary>
    /// repeatTime is the least time between jumps; timeout is how long a press stays buffered while
    /// waiting for the ground.
    /// </summary>
    [System.NonSerialized]
    public float repeatTime = 0.05f;
    [System.NonSerialized]
    public float timeout = 0.15f;

    [System.NonSerialized]
    public bool jumping = false;
    [System.NonSerialized]
    public bool doubleJumping = false;
    [System.NonSerialized]
    public bool canDoubleJump = false;
    [System.NonSerialized]
    public bool canFly = false;
    [System.NonSerialized]
    public bool flying = false;
    [System.NonSerialized]
    public bool reachedApex = false;
    /// <summary>
    /// Starts far in the past so no press counts as buffered at start; DidJump moves it back to -10
    /// to consume a press.
    /// </summary>
    [System.NonSerialized]
    public float lastButtonTime = -10f;
    [System.NonSerialized]
    public float lastTime = -1.0f;
    [System.NonSerialized]
    public float lastStartHeight = 0f;
}

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class VampireController : MonoBehaviour
{
    public Transform spawnPoint;
    public bool canControl = true;
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    public AudioClip vampireJumpSound;
    public AudioClip vampireDoubleJump;
    public AudioClip mustHaveBlood;
    public AudioClip drinkBlood;
    public AudioClip hitGround;
    public AudioClip powerupBoost;
    public AudioClip vampireSong;
    public GameObject gameMusic;
    public bool canPlaySound = true;
    public AudioClip appleFalling;
    public bool canPlayDeath = true;
    public GameObject levelBounds;
    public GUITexture left;
    public GUITexture right;
    /// <summary>
    /// Set by button or touch input in ApplyGravity and turned into canDoubleJump later in the same
    /// call; a landing also clears it.
    /// </summary>
    bool doubleJumpRequested = false;
    public VampireControllerMovement movement;
    public VampireControllerJumping jump;
    private CharacterController controller;
    /// <summary>
    /// The platform the player stood on during the last Move, with the contact point kept in its
    /// local space and in world space.
    /// </summary>
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Vector3 lastPlatformVelocity;

    private GameObject vampireapple;
    private GameObject redapple;
    private GameObject powerup;
    EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
    RedVampireAnimation redVampireAnimation;
    AppleLife_Vampire appleLife;
    KeyCage_Vampire keyVampire;

    private CameraTargetAttributes cameraAttributes;

    /// <summary>
    /// One-shot latch, so the form flags go to the other components only once, when the vampire
    /// form first shows.
    /// </summary>
    bool changeApple = true;
    public virtual void Awake()
    {
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        SpawnPoint();

        // Both forms are looked up before the vampire one is hidden, since FindWithTag returns
        // only active objects.
        vampireapple = GameObject.FindWithTag("Player2");
        redapple = GameObject.FindWithTag("Player");
        vampireapple.SetActive(false);
        redapple.SetActive(true);

        powerup = GameObject.FindWithTag("Powerup");
    }

    public virtual void Start()
    {
        // The arrow textures are found by tag here, replacing whatever was set in the Inspector.
        left = (GUITexture)GameObject.FindWithTag("leftArrow").GetComponent(typeof(GUITexture));
        right = (GUITexture)GameObject.FindWithTag("rightArrow").GetComponent(typeof(GUITexture));

        enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire)GetComponent(typeof(EnemyDestroyPlayer_Vampire));
        redVampireAnimation = (RedVampireAnimation)GetComponent(typeof(RedVampireAnimation));
        appleLife = (AppleLife_Vampire)GetComponent(typeof(AppleLife_Vampire));
        keyVampire = (KeyCage_Vampire)GetComponent(typeof(KeyCage_Vampire));

        cameraAttributes = (CameraTargetAttributes)GetComponent(typeof(CameraTargetAttributes));
    }

    /// <summary>
    /// Clears vertical and horizontal speed before moving, so no motion from before the respawn
    /// carries over.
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
    /// Runs as a coroutine. Music stops, and levelBounds is destroyed so the exit cannot trigger
    /// again. The falling clip plays once and control is dropped, then after one second life is set
    /// to 0.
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

        appleLife.currentLife = 0;
    }

    public virtual void OnDeath()
    {
        appleLife.currentLife -= 1;
        enemyDestroyPlayer.hitCount += 1;
    }

    public virtual void UpdateSmoothedMovementDirection()
    {
        // Raw axis value; touches below can overwrite it.
        float h = Input.GetAxisRaw("Horizontal");

        if (!canControl)
        {
            h = 0;
        }

        movement.isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(h) < -0.1f;

        //Android
        if (Input.touchCount == 0)
        {
            // With no fingers down, both arrows are dimmed to alpha 0.2.
            Color leftColor = left.color;
            leftColor.a = 0.2f;
            left.color = leftColor;
            Color rightColor = right.color;
            rightColor.a = 0.2f;
            right.color = rightColor;
        }

        foreach (Touch touch in Input.touches)
        {
            if (Input.touchCount > 0)
            {
                for (var i = 0; i < Input.touchCount; i++)
                {

                    // Each touch lights the arrow it is over and dims the other. With fingers on
                    // both arrows, h and both alpha values end as set by the later touch in
                    // Input.touches.
                    if ((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) && canControl)
                    {

                        if (left.HitTest(touch.position))
                        {
                            h = -1;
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
                            h = 1;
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

                    // Lifting any finger clears isMoving, but the facing block below can set it
                    // again from h in the same call.
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        movement.isMoving = false;
                    }
                }
            }
        }

        //Check which way character is facing
        if (h < -0.1f)
        {
            // Left uses yaw 270 and no camera look-ahead; right uses yaw 90 and look-ahead -10 on
            // x. Direction changes only past the 0.1 dead zone, so on release the last facing
            // stays while speed decays.
            movement.direction = new Vector3(h, 0, 0);
            transform.eulerAngles = new Vector3(0, 270, 0);
            movement.isMoving = true;
            cameraAttributes.maxLookAhead = new Vector2(0, 0);
        }
        else if (h > 0.1f)
        {
            movement.direction = new Vector3(h, 0, 0);
            transform.eulerAngles = new Vector3(0, 90, 0);
            movement.isMoving = true;
            cameraAttributes.maxLookAhead = new Vector2(-10, 0);
        }

        // Example at 60 fps: smoothFactor ≈ 5/60 ≈ 0.083, so holding right from rest takes speed
        // from 0 to about 1.25 on the first frame, heading toward walkSpeed 15.
        float smoothFactor = Time.deltaTime * movement.speedSmoothing;

        // Normalize the direction, and store the speed
        // The user has some degree of control over the speed
        float speed = Mathf.Min(Mathf.Abs(h), 1.0f);
        speed *= movement.walkSpeed;

        // Smooth the speed based on the current target direction
        movement.speed = Mathf.Lerp(movement.speed, speed, smoothFactor);

        // hangTime adds up the time in the air and is reset on the ground.
        if (controller.isGrounded) movement.hangTime = 0;
        else movement.hangTime += Time.deltaTime;

        // Mathf.Sign returns 1 for zero, so while isMoving is set with h at 0 the push goes to +x;
        // inAirVelocity is cleared only on landing.
        if(movement.isMoving) movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
    }

    public virtual void FixedUpdate()
    {
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
    }

    //Normal Jump for both
    public virtual void ApplyJumping()
    {
        //Prevent jumping too fast after each other
        if (jump.lastTime + jump.repeatTime > Time.time)
            return;

        // A press counts if it came within timeout (0.15 s) before this grounded frame, so
        // pressing just before landing still jumps. The jump inherits the platform's last velocity
        // as inAirVelocity. The DidJump message reaches this class's DidJump, which consumes the
        // press.
        if (controller.isGrounded)
        {
            //Jump if jump button was pressed and was grounded
            if (jump.enabled && Time.time < jump.lastButtonTime + jump.timeout)
            {
                movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
                movement.inAirVelocity = lastPlatformVelocity;
                SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void ApplyGravity()
    {
        // A double jump is only granted while the player has control.
        bool hasControl = true;

        if (!canControl)
        {
            hasControl = false;
        }

        // When we reach the apex of the jump we send out a message
        if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }

        // A or B requests a double jump while in a first jump, or while falling faster than 12
        // units/s without having jumped, as after walking off a ledge.
        if ((jump.jumping && !jump.doubleJumping && Input.GetButtonDown("A")) || (jump.jumping && !jump.doubleJumping && Input.GetButtonDown("B")) || (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12 && Input.GetButtonDown("A")) || (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12 && Input.GetButtonDown("B")))
            doubleJumpRequested = true;

        //Mobile Device
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // Only touches on the right half of the screen count for jumping and flying.
                if (touch.position.x >= Screen.width / 2)
                {
                    if ((jump.jumping && touch.phase == TouchPhase.Began && !jump.doubleJumping) || (!controller.isGrounded && touch.phase == TouchPhase.Began && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12))
                        doubleJumpRequested = true;
                    if(vampireapple.activeSelf == true)
                    {
                        if ((jump.doubleJumping && touch.phase == TouchPhase.Ended && !jump.flying) || 
                             (jump.jumping || (!controller.isGrounded && !jump.jumping && !jump.flying && movement.verticalSpeed < -12) || 
                             (!controller.isGrounded && !jump.doubleJumping && !jump.flying && movement.verticalSpeed < -12))) jump.canFly = true;

                        jump.jumping = false;
                        movement.rotationSmoothing = 10.0f;

                        // A held right-half finger with no ceiling contact sets the climb speed.
                        // flyingSpeed 1 gives sqrt(2·1·60) ≈ 11 units/s, less this call's gravity
                        // step of 1 at 60 fps.
                        if (jump.canFly && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && !IsTouchingCeiling())
                        {
                            jump.flying = true;
                            movement.isMoving = true;
                            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.flyingSpeed);
                            jump.canFly = false;
                        }
                    }
                }
            }
        }

        //PC
        if (doubleJumpRequested)
        {
            print("Can Double Jump");
            jump.canDoubleJump = hasControl;
            doubleJumpRequested = false;
        }

        //Both Double Jump
        if (jump.canDoubleJump && !IsTouchingCeiling())
        {
            // The ceiling test uses last frame's collision flags. Against a ceiling canDoubleJump
            // stays set, and the boost fires once the flag clears unless a landing clears it
            // first.
            jump.doubleJumping = true;
            if (redapple.activeSelf)
            {
                GetComponent<AudioSource>().PlayOneShot(doubleJumpSound);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(vampireDoubleJump);
            }

            // Replaces verticalSpeed, so a double jump gives the same lift however fast the player
            // was falling: height 5 gives about 24.5 units/s.
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;
        }

        // In vampire form this clears jumping on the first ApplyGravity after a jump. From then
        // on, only the falling test can request a double jump. canFly is set after a jump, after a
        // double jump not yet flying, or during a fall faster than 12 units/s.
        if (vampireapple.activeSelf == true)
        {
            //PC, check if gliding
            if ((jump.doubleJumping && !jump.flying) || (jump.jumping || (!controller.isGrounded && !jump.jumping && !jump.flying && movement.verticalSpeed < -12) || (!controller.isGrounded && !jump.doubleJumping && !jump.flying && movement.verticalSpeed < -12)))
            {
                jump.canFly = true;
                jump.jumping = false;
                movement.rotationSmoothing = 10.0f;
            }

            if (jump.canFly && Input.GetButton("A") && !IsTouchingCeiling() || jump.canFly && Input.GetButton("B") && !IsTouchingCeiling())
            {
                jump.flying = true;
                movement.isMoving = true;
                movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.flyingSpeed);
            }
        }

        //flyingspeed for gliding
        if (jump.flying && jump.currentFlyTime < jump.maxFlyTime)
        {
            // Flight re-arms canFly each frame until currentFlyTime reaches maxFlyTime; only
            // landing or a blood pickup resets the timer.
            jump.canFly = true;
            jump.currentFlyTime += Time.deltaTime;
        }

        //when you hit max fly time
        if (jump.flying && jump.currentFlyTime >= jump.maxFlyTime)
        {
            jump.canFly = false;

            // The warning waits for any clip already playing and plays once per stretch in the
            // air, since canPlaySound is set again on every grounded frame.
            if (!GetComponent<AudioSource>().isPlaying && canPlaySound)
            {
                GetComponent<AudioSource>().clip = mustHaveBlood;
                GetComponent<AudioSource>().Play();
                canPlaySound = false;
            }
        }
        // Landing resets the flight allowance. The grounded branch below keeps a small downward
        // speed (1 unit/s at 60 fps) rather than zero, so each Move still reaches the ground and
        // isGrounded stays set.
        if (controller.isGrounded)
            jump.currentFlyTime = 0;

        //gravity
        if (controller.isGrounded) movement.verticalSpeed = -movement.gravity * Time.deltaTime;
        else movement.verticalSpeed -= movement.gravity * Time.deltaTime;

        // Only falling speed is clamped, to -20 units/s; jump speeds above that are left alone.
        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }

    /// <summary>
    /// Launch speed that reaches a given height under movement.gravity, v = sqrt(2hg): the jump
    /// pad's height 40 gives sqrt(4800) ≈ 69.3 units/s.
    /// </summary>
    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }

    /// <summary>
    /// Reached through SendMessage from ApplyJumping and SuperJump. It plays the active form's
    /// sound and marks the jump. It also moves lastButtonTime far back so the same buffered press
    /// cannot start a second jump.
    /// </summary>
    public virtual void DidJump()
    {
        if(vampireapple.activeSelf == true) GetComponent<AudioSource>().PlayOneShot(vampireJumpSound);
        if(redapple.activeSelf == true) GetComponent<AudioSource>().PlayOneShot(jumpSound);
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
    }

    public virtual void Update()
    {
        if (vampireapple.activeSelf && changeApple)
        {
            enemyDestroyPlayer.red = false;
            enemyDestroyPlayer.vampire = true;

            appleLife.red = false;
            appleLife.vampire = true;

            redVampireAnimation.red = false;
            redVampireAnimation.vampire = true;

            keyVampire.red = false;
            keyVampire.vampire = true;

            changeApple = false;
        }

        // A press is recorded only while not in a jump; ApplyJumping acts on it within the
        // timeout.
        if ((!jump.jumping && Input.GetButtonDown("A") && canControl) || (!jump.jumping && Input.GetButtonDown("B") && canControl)) jump.lastButtonTime = Time.time;

        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // Right-half touches that begin this frame count as presses, the same as A or B.
                if (touch.position.x > Screen.width / 2)
                {
                    for (var i = 0; i < Input.touchCount; i++)
                    {
                        if (!jump.jumping)
                            if (Input.GetTouch(i).phase == TouchPhase.Began)
                                if (Input.GetTouch(i).position.x > Screen.width / 2 && canControl) jump.lastButtonTime = Time.time;
                    }
                }
            }
        }

        // Order matters: ApplyJumping runs after ApplyGravity, so a new jump's speed replaces the
        // grounded downward speed and is not reduced by gravity this frame.
        UpdateSmoothedMovementDirection();
        ApplyGravity();
        ApplyJumping();

        // Moving platform support
        if (activePlatform != null)
        {
            // Use the center of the lower most point of the capsule collider for the position used
            // to determine the movement of the platform.
            Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            // The point saved after last frame's Move is mapped through the platform's current
            // transform, and the difference is how far the platform carried the player. Example:
            // 0.1 units in a 1/60 s frame gives lastPlatformVelocity of 6 units/s.
            Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            transform.position += moveDistance;
            lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;

        }
        else lastPlatformVelocity = Vector3.zero;
        // Cleared before Move, so only a platform hit again during this frame's Move stays active
        // for the next frame.
        activePlatform = null;

        // Save lastPosition for velocity calculation.
        Vector3 lastPosition = transform.position;

        // We always want the movement to be framerate independent.
        // Multiplying by Time.deltaTime does this.
        Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
        // Example at 60 fps: direction (1,0,0), speed 15, verticalSpeed -1 and no in-air velocity
        // give an offset of (0.25, -0.017, 0).
        currentMovementOffset *= Time.deltaTime;

        // Moving the Character
        movement.collisionFlags = controller.Move(currentMovementOffset);

        // Calculate the velocity based on the current and previous position.  
        // This means our velocity will only be the amount the character actually moved as a result of collisions.
        movement.velocity = (transform.position - lastPosition)/Time.deltaTime;

        // Moving platforms support
        if (activePlatform != null)
        {
            // Use the center of the lower most point of the capsule collider for the position used
            // to determine the movement of the platform.
            activeGlobalPlatformPoint = transform.position;
            // The position is stored in platform-local space, so next frame's platform motion can
            // be measured from it.
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }

        // Ground Check
        if (controller.isGrounded)
        {
            // inAirVelocity is cleared on every grounded frame, so platform velocity and in-air
            // steering do not carry across a landing.
            canPlaySound = true;
            movement.inAirVelocity = Vector3.zero;
            if (jump.jumping || jump.doubleJumping || jump.flying)
            {
                GetComponent<AudioSource>().PlayOneShot(hitGround);
                jump.jumping = false;
                jump.doubleJumping = false;
                jump.canDoubleJump = false;
                jump.flying = false;
                jump.canFly = false;
                doubleJumpRequested = false;
                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);

                Vector3 currentVelocity = (movement.direction * movement.speed) + movement.inAirVelocity;

                // inAirVelocity was zeroed above, so this only rescales direction to unit length,
                // and only while direction times speed exceeds 0.1 units/s.
                if (currentVelocity.sqrMagnitude > 0.01f) movement.direction = currentVelocity.normalized;
            }
        }
    }

    /// <summary>
    /// Launches to the given height from any state. Clearing the collision flags makes
    /// IsTouchingCeiling false until the next Move, and clearing doubleJumping allows another
    /// double jump.
    /// </summary>
    public virtual void SuperJump(float height)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.collisionFlags = CollisionFlags.None;
        jump.doubleJumping = false;
        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Same as above, but it also replaces inAirVelocity, so the launch carries the given velocity
    /// until landing.
    /// </summary>
    public virtual void SuperJump(float height, Vector3 jumpVelocity)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.inAirVelocity = jumpVelocity;
        movement.collisionFlags = CollisionFlags.None;
        jump.doubleJumping = false;
        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Unity calls this for each collider hit during controller.Move. As an IEnumerator it runs as
    /// a coroutine, so the waits below do not hold up the Update that called Move.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        //--------DONTS CHANGE-------//
        if (hit.gameObject.tag == "Finish")
        {
            // On the finish, collisions with it stop at once. Control and the animation component
            // are dropped two seconds later, then this component is disabled.
            Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
            yield return new WaitForSeconds(2);
            canControl = false;
            redVampireAnimation.enabled = false;
            yield return new WaitForSeconds(0.0001f);
            enabled = false;
        }

        // The powerup swaps the red form for the vampire form, which Update then reports to the
        // other components once. It also switches the music and sets the camera distance.
        if (hit.gameObject == powerup)
        {
            GetComponent<AudioSource>().PlayOneShot(powerupBoost);
            redapple.SetActive(false);
            vampireapple.SetActive(true);
            powerup.SetActive(false);
            gameMusic.GetComponent<AudioSource>().clip = vampireSong;
            gameMusic.GetComponent<AudioSource>().Play();
            gameMusic.GetComponent<AudioSource>().volume = 0.8f;
            GetComponent<AudioSource>().volume = 0.5f;
            YellowCameraScrolling camera = (YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling));
            camera.distance = 25;
        }

        // A platform counts only when the move was nearly straight down onto a nearly flat,
        // upward-facing surface, that is, landing on top of it.
        if ((hit.moveDirection.y < -0.9 && hit.normal.y > 0.9)) activePlatform = hit.collider.transform;

        // for the vampire

        if (hit.gameObject.tag == "blood")
        {
            // Blood restores the full flight allowance.
            GetComponent<AudioSource>().PlayOneShot(drinkBlood);
            Destroy(hit.gameObject);
            jump.currentFlyTime = 0;
            redVampireAnimation.bloodGulp = true;
        }

        // Every hit sets the height, so the pad's 40 applies only if the pad was the last surface
        // hit before the jump starts; any other hit restores 5.
        if (hit.gameObject.tag == "jumpPad") jump.height = 40; 
        else jump.height = 5;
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
        // Reads the flags from the latest Move, so it reports last frame's ceiling contact.
        return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
    }

    public virtual Vector3 GetDirection()
    {
        return movement.direction;
    }

    public virtual float GetHangTime()
    {
        return movement.hangTime;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it tags the object
    /// Player.
    /// </summary>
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
