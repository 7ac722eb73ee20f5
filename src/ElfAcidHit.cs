/*
 * An acid projectile that takes one point of the player's life on touch, plays a hit sound on the
 * player and destroys itself, or disappears unhit after two seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class ElfAcidHit : MonoBehaviour
{
    public bool canHit = true;
    public AudioClip appleHit;
    GameObject apple;
    public AppleLife appleLife;

    public void Awake()
    {
        Destroy(gameObject, 2f);
    }

    public void Start()
    {
        apple = GameObject.FindWithTag("Parent");
        appleLife = (AppleLife)apple.GetComponent(typeof(AppleLife));
    }

    public void OnTriggerEnter(Collider other)
    {
        if (gameObject != null && other.gameObject == apple && canHit)
        {
            appleLife.currentLife -= 1;
            // Clearing canHit blocks another hit before the deferred Destroy runs.
            canHit = false;
            other.GetComponent<AudioSource>().PlayOneShot(appleHit);
            Destroy(gameObject);
        }
    }
}
