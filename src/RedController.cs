using UnityEngine;
using System.Collections;

/// <summary>
/// Controller of the plain red apple, which has no power-up form. It moves and jumps like its
/// sibling controllers and hands hits to AppleLife and EnemyDestroyPlayer.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class RedController : MonoBehaviour
{
    public Transform spawnPoint;
    /// <summary>
    /// Set from input in ApplyGravity and turned into jump.canDoubleJump on the same call.
    /// </summary>
    bool doubleJumpRequested;

    public bool canControl = true;

    //Apple Sounds
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    public AudioClip hitGround;
    public GameObject gameMusic;

    //LevelBounds
    public GameObject levelBounds;

    //FallDeath
    public AudioClip appleFalling;
    public bool canPlayDeath = true;

    //Mobile
    public GUITexture left;
    public GUITexture right;

    public RedControllerMovement movement;
    public PlatformerControllerJumping jump;

    private CharacterController controller;
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    AppleLife appleLife;
    EnemyDestroyPlayer enemyDestroyPlayer;
    CameraTargetAttributes cameraAttributes;

    public virtual void Awake()
    {
        // The initial facing comes from the transform until horizontal input sets the direction.
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        // spawnPoint must be assigned before Awake, because it places the character at once.
        SpawnPoint();
    }

    public virtual void Start()
    {
        // Requires objects tagged "leftArrow" and "rightArrow" that carry a GUITexture.
        left = GameObject.FindWithTag("leftArrow").GetComponent(typeof(GUITexture)) as GUITexture;
        right = GameObject.FindWithTag("rightArrow").GetComponent(typeof(GUITexture)) as GUITexture;
        appleLife = GetComponent(typeof(AppleLife)) as AppleLife;
        enemyDestroyPlayer = GetComponent(typeof(EnemyDestroyPlayer)) as EnemyDestroyPlayer;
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

    public virtual IEnumerator FallToDeath()
    {
        gameMusic.SetActive(false);
        // Destroying the bounds keeps a second exit from starting the fall again.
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
        // Life is set to 1 before Health runs.
        appleLife.currentLife = 1;
        StartCoroutine(appleLife.Health());
    }

    public virtual void OnDeath()
    {
        StartCoroutine(appleLife.Health());
        enemyDestroyPlayer.hitCount++;
    }

    private void SetAlpha(GUITexture texture, float alpha)
    {
        Color color = texture.color;
        color.a = alpha;
        texture.color = color;
    }

    public virtual void UpdateSmoothedMovementDirection()
    {
        float inputX = Input.GetAxisRaw("Horizontal");
        if (!canControl)
            inputX = 0;
        // Horizontal input within 0.1 of zero counts as no input.
        movement.isMoving = Mathf.Abs(inputX) > 0.1f;

        if (Input.touchCount == 0)
        {
            SetAlpha(left, 0.2f);
            SetAlpha(right, 0.2f);
        }
        // Every live touch is tested. Right is checked after left, so a touch on each arrow ends
        // with inputX at 1, and the last touch decides each arrow's alpha.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && canControl)
            {
                if (left.HitTest(touch.position))
                {
                    inputX = -1;
                    SetAlpha(left, 1);
                }
                else
                    SetAlpha(left, 0.2f);
                if (right.HitTest(touch.position))
                {
                    inputX = 1;
                    SetAlpha(right, 1);
                }
                else
                    SetAlpha(right, 0.2f);
            }
        }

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
            cameraAttributes.maxLookAhead = new Vector2(-10, 0);
        }

        // Mathf.Lerp clamps this to 1. For example, a smoothing of 5 at 60 fps closes about 8% of
        // the gap to targetSpeed each frame.
        float smooth = movement.speedSmoothing * Time.deltaTime;
        // Input is capped at magnitude 1, so an input of 0.5 aims for half of walkSpeed.
        float targetSpeed = Mathf.Min(Mathf.Abs(inputX), 1.0f) * movement.walkSpeed;
        movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smooth);
        movement.hangTime += Time.deltaTime;

        // Also grows on the ground, but Update clears inAirVelocity whenever the controller is
        // grounded.
        if (movement.isMoving)
            movement.inAirVelocity += new Vector3(Mathf.Sign(inputX), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
    }

    public virtual void FixedUpdate()
    {
        // Keep the character on the z = 0 plane so movement stays two-dimensional.
        Vector3 pos = transform.position;
        pos.z = 0;
        transform.position = pos;
    }

    public virtual void ApplyJumping()
    {
        // No new jump starts within repeatTime of the last one.
        if (jump.lastTime + jump.repeatTime > Time.time)
            return;
        // Needs a press recorded within timeout seconds and ground contact.
        if (controller.isGrounded && jump.enabled && Time.time < jump.lastButtonTime + jump.timeout)
        {
            // v = sqrt(2 g h). For example, height 5 and gravity 60 give about 24.5 upward.
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
            movement.inAirVelocity = Vector3.zero;
            // DidJump on this object resets lastButtonTime, so one press starts only one jump.
            SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void ApplyGravity()
    {
        // The apex is when vertical speed first drops to zero or below during a jump.
        if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }
        // A double jump is allowed during a jump, or after walking off an edge once the fall is
        // faster than 12 units per second.
        bool canDouble = !jump.doubleJumping && (jump.jumping || !controller.isGrounded && movement.verticalSpeed < -12f);
        if (canDouble && (Input.GetButtonDown("A") || Input.GetButtonDown("B")))
            doubleJumpRequested = true;
        foreach (Touch touch in Input.touches)
        {
            // Touches on the right half of the screen act as the jump button.
            if (touch.position.x >= Screen.width / 2 && canDouble && touch.phase == TouchPhase.Began)
                doubleJumpRequested = true;
        }
        // The request becomes a double jump only while the player has control.
        if (doubleJumpRequested)
        {
            jump.canDoubleJump = canControl;
            doubleJumpRequested = false;
        }

        // While the ceiling is touched, the request stays pending and fires once the ceiling is
        // clear.
        if (jump.canDoubleJump && !IsTouchingCeiling())
        {
            jump.doubleJumping = true;
            GetComponent<AudioSource>().PlayOneShot(doubleJumpSound);
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;
        }

        // A grounded character keeps a small downward speed so the next Move still presses it onto
        // the ground.
        if (controller.isGrounded)
            movement.verticalSpeed = -movement.gravity * Time.deltaTime;
        else
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;
        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }

    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }

    public virtual void DidJump()
    {
        // spatialBlend 0 plays the jump sound as 2D.
        GetComponent<AudioSource>().spatialBlend = 0;
        GetComponent<AudioSource>().PlayOneShot(jumpSound);
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
    }

    public virtual void Update()
    {
        // Presses are recorded only while not jumping; during a jump they are read as double jumps
        // in ApplyGravity.
        if (!jump.jumping && (Input.GetButtonDown("A") || Input.GetButtonDown("B")) && canControl)
            jump.lastButtonTime = Time.time;
        foreach (Touch touch in Input.touches)
        {
            if (!jump.jumping && touch.phase == TouchPhase.Began && touch.position.x > Screen.width / 2 && canControl)
                jump.lastButtonTime = Time.time;
        }

        // Gravity runs before jumping, so a jump speed set this frame is not reduced before the
        // Move below.
        UpdateSmoothedMovementDirection();
        ApplyGravity();
        ApplyJumping();

        // A platform stood on carries the character by however far it moved since last frame.
        if (activePlatform != null)
            transform.position = transform.position + activePlatform.TransformPoint(activeLocalPlatformPoint) - activeGlobalPlatformPoint;
        // Cleared before Move; OnControllerColliderHit sets it again if the character lands on a
        // platform during the move.
        activePlatform = null;

        Vector3 oldPosition = transform.position;
        Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
        movement.collisionFlags = controller.Move(currentMovementOffset * Time.deltaTime);
        // Measured from the actual displacement, so it reflects collisions.
        movement.velocity = (transform.position - oldPosition) / Time.deltaTime;

        if (activePlatform != null)
        {
            // Stores the contact point in world and platform space so the next frame can apply the
            // platform's movement.
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }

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
                Vector3 airVelocity = movement.direction * movement.speed + movement.inAirVelocity;
                // An air speed below 0.1 keeps the previous direction.
                if (airVelocity.sqrMagnitude > 0.01f)
                    movement.direction = airVelocity.normalized;
            }
        }
    }

    /// <summary>
    /// External launch. Clearing doubleJumping allows a double jump again during this launch.
    /// </summary>
    public virtual void SuperJump(float height)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        // Clearing the Above flag keeps a ceiling contact from the last move from blocking a
        // double jump.
        movement.collisionFlags = 0;
        jump.doubleJumping = false;
        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }

    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        // The finish stops collisions with it and, after 2 seconds, turns off animation and this
        // controller.
        if (hit.gameObject.tag == "Finish")
        {
            Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
            yield return new WaitForSeconds(2);
            (GetComponent(typeof(RedAnimation)) as RedAnimation).enabled = false;
            enabled = false;
        }
        // Hits while moving upward change neither the platform nor the jump height.
        if (hit.moveDirection.y > 0.01f)
            yield break;
        // Only a move almost straight down onto a surface that faces up counts as standing on a
        // platform.
        if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
            activePlatform = hit.collider.transform;
        // The pad's height lasts only while the character touches it.
        if (hit.gameObject.tag == "jumpPad")
            jump.height = 40;
        else
            jump.height = 5;
    }

    public bool IsMoving()
    {
        return movement.isMoving;
    }

    public bool IsTouchingCeiling()
    {
        return (movement.collisionFlags & CollisionFlags.Above) != 0;
    }
}
