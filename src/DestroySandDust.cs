/*
 * Removes this game object lifeTime seconds after waking, five by default.
 */
using UnityEngine;
using System;

[Serializable]
public class DestroySandDust : MonoBehaviour
{

    public int lifeTime = 5;

    public void Awake()
    {
        Destroy(gameObject, lifeTime);
    }
}
