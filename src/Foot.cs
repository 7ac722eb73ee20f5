using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(AudioSource), typeof(SphereCollider), typeof(Rigidbody))]
public class Foot : MonoBehaviour
{
    /// <summary> This value adjusts the relative volume across all foot audio sources. </summary>
    public float baseFootAudioVolume = 1f;

    /// <summary> This adjusts the sound effect's pitch randomely. </summary>
    public float soundEffectPitchRandomness = 0.05f;

    /// <summary>
    /// If this foot collides with another collider that has a CollisionParticleEffect
    /// or CollisionSoundEffect component, the matching effect is generated.
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        // A collider may carry either component, both or neither, and each is handled on its own.
        CollisionParticleEffect particleEffect = (CollisionParticleEffect)other.GetComponent(typeof(CollisionParticleEffect));
        if (particleEffect)
            Instantiate(particleEffect.effect, transform.position, transform.rotation);

        CollisionSoundEffect soundEffect = (CollisionSoundEffect)other.GetComponent(typeof(CollisionSoundEffect));
        if (soundEffect)
        {
            // The foot has a single AudioSource, so a new step cuts off any clip still playing.
            GetComponent<AudioSource>().clip = soundEffect.audioClip;
            GetComponent<AudioSource>().volume = soundEffect.volumeModifier * baseFootAudioVolume;
            // With the default 0.05, the pitch falls between 0.95 and 1.05.
            GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(1f - soundEffectPitchRandomness, 1f + soundEffectPitchRandomness);
            GetComponent<AudioSource>().Play();
        }
    }


    /// <summary>
    /// We know this object will have a rigidbody and a collider, and this neatens up inspector clutter.
    /// </summary>
    public void Reset()
    {
        // Reset runs when the component is added or reset in the editor. A kinematic trigger still
        // receives OnTriggerEnter without being pushed by physics.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().isTrigger = true;
    }
}
