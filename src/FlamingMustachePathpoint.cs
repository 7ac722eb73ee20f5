/*
 * A waypoint trigger that, when the assigned mustache object enters it, plays that object's
 * "MustacheJump" animation and a jump sound from this object's AudioSource.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class FlamingMustachePathpoint : MonoBehaviour
{
    public GameObject mustache;
    public AudioClip mustacheJump;

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == mustache)
        {
            mustache.GetComponent<Animation>().Play("MustacheJump");
            GetComponent<AudioSource>().PlayOneShot(mustacheJump);
        }
    }

    public virtual void Main()
    {
    }
}
