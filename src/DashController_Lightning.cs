/*
 * A Unity controller for a character that runs automatically to the right and can jump and double
 * jump. Each Update records a jump press (button A or B, or a touch on the right half of the
 * screen), then calls UpdateSmoothedMovementDirection, ApplyGravity and ApplyJumping in that
 * order, carries the character along with any platform it stood on, and moves the
 * CharacterController by the summed velocities. The movement and jump objects hold the state that
 * these methods and OnControllerColliderHit share. Collisions handle the powerup pickup, pushable
 * ice blocks, jump pads, boost tiles and platform tracking, and leaving the levelBounds trigger
 * starts the fall-to-death sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class DashController_Lightning : MonoBehaviour
{
    public Transform spawnPoint;
    //Controls
    public bool canControl = true;

    //Sounds
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    public AudioClip hitGround;
    public AudioClip speedBoost;
    public AudioClip yellowSong;
    public GameObject gameMusic;
    public GameObject levelBounds;
    public AudioClip appleFalling;
    /// <summary>
    /// Lets the falling sound in FallToDeath play once; nothing in this class sets it back to true.
    /// </summary>
    public bool canPlayDeath = true;
    //Private
    private bool canChangeStatus = true;
    /// <summary>
    /// Set by the double-jump input checks in ApplyGravity and turned into jump.canDoubleJump in
    /// that same method.
    /// </summary>
    private bool doubleJumpRequested = false;

    //Movement
    public PlatformerControllerMovement movement;

    //Jumping
    public PlatformerControllerJumping jump;

    //The current global direction of the character
    public CharacterController controller;
    /// <summary>
    /// Platform found under the character during the last controller.Move, plus the character's
    /// position on it in the platform's local space and in world space, so the platform's movement
    /// can be replayed next frame.
    /// </summary>
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Vector3 lastPlatformVelocity;

    private bool areEmittersOn = false;
    private GameObject redapple;
    private GameObject powerup;

    //Death animation
    private AppleLife_Dash appleLife;
    private Dash_EnemyDestroyPlayer enemyDestroyPlayer;
    private DashAnimation dashAnimation;

    //Pushing
    public float LightpushPower = 5.0f;
    /// <summary>
    /// The default of -1 sets every bit, so bodies on any layer can be pushed.
    /// </summary>
    public LayerMask pushLayers = -1;

    public virtual void Awake()
    {
        // Awake runs before Start, so movement and spawnPoint must already be assigned in the
        // Inspector.
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        SpawnPoint();
        powerup = GameObject.FindWithTag("Powerup");
        // The active state of the first object tagged "Player" gates the walking-speed lerp and
        // the double-jump sound, and the powerup pickup deactivates it.
        redapple = GameObject.FindWithTag("Player");
    }
    // Use this for initialization
    public virtual void Start()
    {
        appleLife = (AppleLife_Dash)GetComponent(typeof(AppleLife_Dash));
        enemyDestroyPlayer = (Dash_EnemyDestroyPlayer)GetComponent(typeof(Dash_EnemyDestroyPlayer));
        dashAnimation = (DashAnimation)GetComponent(typeof(DashAnimation));
    }
    public virtual void SpawnPoint()
    {
        // Zeroing both speeds stops momentum from before the respawn carrying over.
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
        // Destroying the bounds object means later exits can no longer match it, so the sequence
        // starts only once.
        Destroy(levelBounds);
        if (canPlayDeath)
        {
            GetComponent<AudioSource>().volume = 0.4f;
            GetComponent<AudioSource>().clip = appleFalling;
            GetComponent<AudioSource>().Play();
            canPlayDeath = false;
        }
        canControl = false;
        // Once canControl is false, UpdateSmoothedMovementDirection stops resetting the rotation,
        // so the character keeps facing the camera.
        transform.LookAt(Camera.main.transform);
        yield return new WaitForSeconds(1);
        appleLife.currentLife = 1;
        StartCoroutine(appleLife.Health());
    }
    
    public virtual void OnDeath()
    {
        // StartCoroutine runs Health up to its first yield before returning, so that part runs
        // before hitCount is incremented.
        StartCoroutine(appleLife.Health());
        enemyDestroyPlayer.hitCount = enemyDestroyPlayer.hitCount + 1;
    }

    public virtual void UpdateSmoothedMovementDirection()
    {
        float h;
        h = Input.GetAxisRaw("Horizontal");
        if (!canControl)
        {
            h = 0;
        }
        // Is the user pressing left or right?
        movement.isMoving = Mathf.Abs(h) > 0.1f;
        // With control, h is forced to 1 so the character always runs toward +X. Without control
        // it is 0, which gives a target speed of 0 and no in-air acceleration.
        if (canControl)
        {
            h = 1;
            movement.isMoving = true;
        }

        // Simple movement direction calc'ed in world space.
        movement.direction = new Vector3(h, 0, 0);
        // Faces the character toward +X every frame while it has control; the fall to death turns
        // it toward the camera and keeps it so.
        if (canControl)
            transform.eulerAngles = new Vector3(0, 90, 0);

        // Apply acceleration to speed
        var scaledSpeedSmoothing = movement.speedSmoothing * Time.deltaTime;
        var normalizedSpeed = Mathf.Min(Mathf.Abs(h), 1);
        normalizedSpeed *= movement.walkSpeed;

        var normalizedPowerSpeed = Mathf.Min(Mathf.Abs(h), 1);
        normalizedPowerSpeed *= movement.yellowSpeed;
        if (redapple.activeSelf)
        {
            // The lerp factor is speedSmoothing * deltaTime. With a smoothing of 10 and a frame of
            // 0.02 s, speed closes 20% of the gap to walkSpeed each frame. Once redapple is
            // inactive, speed keeps whatever the boost tiles set.
            movement.speed = Mathf.Lerp(movement.speed, normalizedSpeed, scaledSpeedSmoothing);
        }
        // hangTime adds up the time in the air and is reset on the ground.
        if (controller.isGrounded)
            movement.hangTime = 0;
        else
            movement.hangTime = movement.hangTime + Time.deltaTime;
        if (movement.isMoving)
        {
            // Update zeroes inAirVelocity whenever the character is grounded, so this only builds
            // up across frames spent in the air.
            movement.inAirVelocity = movement.inAirVelocity + new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
        }
    }

    public virtual void FixedUpdate()
    {
        // Pins z to 0 so collisions cannot push the character out of the 2D plane.
        var newPos = transform.position;
        newPos.z = 0;
        transform.position = newPos;
    }

    public virtual void ApplyJumping()
    {
        // Prevent jumping too fast after each other
        if (jump.lastTime + jump.repeatTime > Time.time)
        {
            return;
        }
        // A buffered jump fires if the character touches ground within jump.timeout of the press.
        // With a timeout of 0.15 s, pressing at 10.0 s and landing at 10.1 s still jumps. DidJump
        // then sets lastButtonTime to -10, so the same press cannot fire twice.
        if (controller.isGrounded && jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
        {
            //Apply Jump
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
            // ApplyJumping runs after ApplyGravity, so this jump speed replaces the small grounded
            // downward speed set there in the same frame.
            movement.inAirVelocity = Vector3.zero;
            SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
        }
    }
    public virtual void ApplyGravity()
    {
        bool hasControl = true;
        if (!canControl) { hasControl = false; }
        // When we reach the apex of the jump we send out a message
        if (jump.jumping && !jump.reachedApex && (movement.verticalSpeed <= 0.0f))
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }
        // Double Jumping
        if ((jump.jumping && !jump.doubleJumping && (Input.GetButtonDown("A") || Input.GetButtonDown("B"))) ||
            (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && (movement.verticalSpeed < -12) && (Input.GetButtonDown("A") || Input.GetButtonDown("B"))))
        {
            doubleJumpRequested = true;
        }
        //Mobile Double Jump
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // Screen.width / 2 is integer division, so on an odd width the dividing line is
                // rounded down.
                if (touch.position.x >= Screen.width / 2)
                {
                    if ((jump.jumping && touch.phase == TouchPhase.Began && !(jump.doubleJumping)) ||
                        (!controller.isGrounded && touch.phase == TouchPhase.Began && !jump.jumping && !jump.doubleJumping && (movement.verticalSpeed < -12)))
                    {
                        doubleJumpRequested = true;
                    }
                }
            }
        }
        // doubleJumpRequested only bridges the input checks above to jump.canDoubleJump, while the
        // player has control. It is cleared here, so each press triggers at most one double jump.
        if (doubleJumpRequested)
        {
            jump.canDoubleJump = hasControl;
            doubleJumpRequested = false;
        }
        // The collision flags come from the previous Move. If the character is touching a ceiling,
        // canDoubleJump stays true and the double jump fires on a later frame once it is clear.
        if (jump.canDoubleJump && !IsTouchingCeiling())
        {
            jump.doubleJumping = true;
            if (redapple.activeSelf)
            {
                GetComponent<AudioSource>().PlayOneShot(doubleJumpSound);
            }
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;

        }
        // Apply gravity
        if (controller.isGrounded)
        {
            // On the ground the speed is reset to one frame of gravity rather than accumulated,
            // which keeps the controller pressed to the floor so isGrounded stays true.
            movement.verticalSpeed = -movement.gravity * Time.deltaTime;
        }
        else
        {
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;
        }

        // Make sure we don't fall any faster than maxFallSpeed. This gives our character a terminal velocity.
        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }

    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        //Equation of motion
        // From the jump height and gravity we deduce the upwards speed 
        // for the character to reach at the apex.
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }

    public virtual void DidJump()
    {

        // Called through SendMessage from ApplyJumping and both SuperJump overloads.
        GetComponent<AudioSource>().spatialBlend = 0.0f;
        GetComponent<AudioSource>().PlayOneShot(jumpSound);
        GetComponent<AudioSource>().volume = 0.4f;
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
    }

    public virtual void Update()
    {
        // && binds tighter than ||, so each side requires not jumping and control for its own
        // button.
        if (!jump.jumping && (Input.GetButtonDown("A") && canControl) ||
            (!jump.jumping && Input.GetButtonDown("B") && canControl))
        {
            jump.lastButtonTime = Time.time;
        }
        // Mobile:
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.position.x > Screen.width / 2)
                {
                    // For any touch on the right half, every touch is scanned, and any touch that
                    // just began on the right half records the press time.
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        if (!jump.jumping)
                        {
                            if (Input.GetTouch(i).phase == TouchPhase.Began)
                            {
                                if (Input.GetTouch(i).position.x > Screen.width / 2 && canControl)
                                {
                                    jump.lastButtonTime = Time.time;
                                }
                            }
                        }
                    }
                }
            }
        }
        UpdateSmoothedMovementDirection();

        // Apply gravity
        // - extra power jump modifies gravity 
        // - controlledDescent mode modifies gravity
        ApplyGravity();

        // Apply jumping logic
        ApplyJumping();

        // Moving platform support
        if (activePlatform != null)
        {
            // If the platform moved 0.5 units right since the last frame, the character is shifted
            // 0.5 right before its own movement is applied.
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            transform.position = transform.position + moveDistance;
            lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
        }
        else
        {
            lastPlatformVelocity = Vector3.zero;
        }
        // Cleared before Move. The collision callback sets it again during Move if the character
        // is still standing on the platform.
        activePlatform = null;

        // Save lastPosition for velocity calculation.
        Vector3 lastPosition = transform.position;

        // Example: direction (1,0,0), speed 10, verticalSpeed -2 and inAirVelocity (0.5,0,0) give
        // (10.5,-2,0), which becomes (0.21,-0.04,0) after multiplying by a 0.02 s frame.
        var currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;

        // We always want the movement to be framerate independent.  Multiplying by Time.deltaTime does this.
        currentMovementOffset *= Time.deltaTime;

        // Move our character!
        movement.collisionFlags = controller.Move(currentMovementOffset);

        //Calculate Actual velocity this frame
        movement.velocity = (transform.position - lastPosition) / Time.deltaTime;

        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }

        // We are in jump mode but just became grounded
        if (controller.isGrounded)
        {
            movement.inAirVelocity = Vector3.zero;
            if ((jump.jumping) || (jump.doubleJumping))
            {
                GetComponent<AudioSource>().PlayOneShot(hitGround);
                jump.jumping = false;
                jump.doubleJumping = false;
                jump.canDoubleJump = false;
                doubleJumpRequested = false;

                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);


                var mag = (movement.direction * movement.speed + movement.inAirVelocity).sqrMagnitude;
                // The 0.01 threshold avoids normalizing a near-zero vector.
                if (mag > 0.01f)
                {
                    movement.direction = (movement.direction * movement.speed + movement.inAirVelocity).normalized;
                }
            }
        }
    }

    public virtual void SuperJump(float height)
    {// a desired height
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        // Clearing the flags makes IsTouchingCeiling false until the next Move. Clearing
        // doubleJumping makes a double jump available again.
        movement.collisionFlags = 0;
        jump.doubleJumping = false;

        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }
    public virtual void SuperJump(float height, Vector3 jumpVelocity)
    {  // a desired height with initial velocity
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.inAirVelocity = jumpVelocity;
        movement.collisionFlags = 0;
        jump.doubleJumping = false;

        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }
    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Only runs during controller.Move, once for each collider hit in that move.
        if (hit.gameObject == powerup)
        {
            YellowCameraScrolling cameraScrolling = (YellowCameraScrolling)
                Camera.main.GetComponent(typeof(YellowCameraScrolling));
            cameraScrolling.distance = 40;

            GetComponent<AudioSource>().PlayOneShot(speedBoost);
            redapple.SetActive(false);
            powerup.SetActive(false);
            gameMusic.GetComponent<AudioSource>().clip = yellowSong;
            gameMusic.GetComponent<AudioSource>().Play();
            gameMusic.GetComponent<AudioSource>().volume = 0.4f;
        }
        // Hits while moving upward skip all the handling below, including the jump-pad and boost
        // checks.
        if (hit.moveDirection.y > 0.01f) return;
        // Moving mostly downward onto a surface whose normal is within about 26° of straight up
        // counts as standing on a platform.
        if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
        {
            activePlatform = hit.collider.transform;
        }

        if (hit.gameObject.tag == "iceblock")
        {
            Rigidbody body = hit.collider.attachedRigidbody;

            // no rigidbody
            if (body == null || body.isKinematic) return;
            // Example: a body on layer 8 gives the mask 256, which must also be set in pushLayers.
            int bodyLayerMask = 1 << body.gameObject.layer;
            if ((bodyLayerMask & pushLayers.value) == 0) return;

            // We dont want to push objects below us
            if (hit.moveDirection.y < -0.3) return;
            // Calculate push direction from move direction, horizontal motion only
            // Apply the push
            Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
            // Sets the velocity rather than adding to it, so repeated contact does not keep
            // speeding the block up.
            body.velocity = pushDir * LightpushPower;

        }
        if (hit.gameObject.tag == "jumpPad")
        {
            // Every other non-upward hit, including ordinary ground, resets the height to 5, so
            // the pad's height lasts only while the pad is the surface being hit.
            jump.height = 40;
        }
        else
        {
            jump.height = 5;
        }
        if (hit.gameObject.tag == "boost")
        {
            if (movement.currentBoostSpeed < movement.maxBoostSpeed)
            {
                // currentBoostSpeed works as a contact-time counter. With maxBoostSpeed 1 and 0.02
                // s frames, boosting lasts about 50 frames of contact, and nothing here lowers the
                // counter again.
                movement.currentBoostSpeed = movement.currentBoostSpeed + Time.deltaTime;
                movement.speed = 120f;
                GetComponent<AudioSource>().PlayOneShot(speedBoost);
            }

        }
        if (movement.currentBoostSpeed >= movement.maxBoostSpeed)
        {
            // Once the counter reaches its limit, every later non-upward hit sets speed to 40.
            movement.speed = 40f;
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
        // Reads the flags from the last Move, or the cleared flags after a SuperJump.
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

    public virtual void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor.
        gameObject.tag = "Player";
    }

    public virtual void SetControllable(bool controllable)
    {
        // False stops the auto-run, jump-press recording and double jump requests.
        canControl = controllable;
    }

    public virtual void Main()
    {
    }
}
