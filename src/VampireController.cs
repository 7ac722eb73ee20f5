using UnityEngine;

/// <summary>
/// Walking and falling tuning values; the NonSerialized fields below are runtime state that is
/// never saved with the scene and resets each play.
/// </summary>
[System.Serializable]
public class VampireControllerMovement {
    public float walkSpeed = 15f;
    public float inAirControlAcceleration = 1f;
    public float gravity = 60f;
    public float maxFallSpeed = 20f;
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
/// Jump and flight tuning. Flight time is tracked against maxFlyTime through currentFlyTime, which
/// stays serialized and so keeps any value set in the inspector.
/// </summary>
[System.Serializable]
public class VampireControllerJumping {
    public bool enabled = true;
    public float height = 5f;
    public float doubleJumpHeight = 5f;
    public float maxFlyTime = 5f;
    public float currentFlyTime = 0f;
    public float flyingSpeed = 1f;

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
    [System.NonSerialized]
    public float lastButtonTime = -10f;
    [System.NonSerialized]
    public float lastTime = -1.0f;
    [System.NonSerialized]
    public float lastStartHeight = 0f;
}
