using UnityEngine;
using System;

/// <summary>
/// Read by Foot. The played volume is volumeModifier times the foot's baseFootAudioVolume.
/// </summary>
[Serializable]
public class CollisionSoundEffect : MonoBehaviour
{
    /// <summary> Defines WHICH audio clip to play. </summary>
    public AudioClip audioClip;

    /// <summary> This is a local modifier for this sound clip's volume, between 0 and 1. </summary>
    public float volumeModifier = 1f;
}
