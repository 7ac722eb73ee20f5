/*
 * Bundles a platformer controller's movement tuning with its live motion state. Speeds, gravity
 * and smoothing are serialized and editable; the NonSerialized fields such as direction,
 * verticalSpeed, velocity and collisionFlags hold runtime state that starts from the values here.
 */
using UnityEngine;

[System.Serializable]
public class PlatformerControllerMovement
{
    /// <summary>
    /// No initializer, so this starts at 0.
    /// </summary>
    public float currentBoostSpeed;

    public float maxBoostSpeed = 20.0f;

    public float walkSpeed = 15.0f;

    public float yellowSpeed = 30.0f;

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
    public float hangTime = 0.0f;
}
