using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class StopEmittingAfterDelay : MonoBehaviour
{
    public float delay = 0.1f;


    /// <summary>
    /// Waits for the delay, then stops the particle emitter from emitting.
    /// </summary>
    public IEnumerator Main()
    {
        // Emission stops after delay seconds. Particles already emitted live out their own
        // lifetime.
        yield return new WaitForSeconds(delay);
        GetComponent<ParticleEmitter>().emit = false;
    }
}
