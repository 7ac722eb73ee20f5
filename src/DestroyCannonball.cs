using UnityEngine;
using System;

[Serializable]
public class DestroyCannonball : MonoBehaviour
{

    /// <summary>
    /// Destroys the game object to which this script is attached after the specified time has passed.
    /// </summary>
    public float destroyTime = 10f;


    public void Awake()
    {
        // Scheduled in Awake, so the lifetime counts from spawn, and changing destroyTime
        // afterwards has no effect.
        Destroy(gameObject, destroyTime);
    }
}
