using UnityEngine;
using System;

/// <summary>
/// Marker read by Foot, which spawns effect at the foot's position and rotation.
/// </summary>
[Serializable]
public class CollisionParticleEffect : MonoBehaviour
{
    /// <summary>
    /// Define WHICH effect to create
    /// </summary>
    public GameObject effect;
}
