/*
 * Holds jump settings and per-jump state for a platformer controller. The serialized heights can
 * be edited in the Inspector, while the NonSerialized fields track runtime jump state.
 */
using UnityEngine;

[System.Serializable]
public class PlatformerControllerJumping
{
    [SerializeField]
    public bool enabled = true;

    [SerializeField]
    public float height = 5;

    [SerializeField]
    public float doubleJumpHeight = 5;

    [SerializeField]
    public float wallJumpHeight = 20;

    /// <summary>
    /// NonSerialized keeps these fields out of the Inspector and saved data, so each starts from
    /// the value written here.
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
    public bool canDoubleJump;

    [System.NonSerialized]
    public bool reachedApex;

    [System.NonSerialized]
    public float lastButtonTime = -10f;

    [System.NonSerialized]
    public float lastTime = -1f;

    [System.NonSerialized]
    public float lastStartHeight = 0.0f;
}
