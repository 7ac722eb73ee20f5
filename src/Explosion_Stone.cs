/*
 * Removes itself half a second after it appears. If it first touches the object tagged "Parent",
 * it disappears at once, and it also calls OnDeath on that object's StoneController when the
 * "Player2" object found in Awake is missing or inactive.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class Explosion_Stone : MonoBehaviour
{
    private GameObject stoneapple;
    private GameObject apple;

    public virtual void Awake()
    {
        stoneapple = GameObject.FindWithTag("Player2");
        apple = GameObject.FindWithTag("Parent");
        Destroy(gameObject, 0.5f);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == apple)
        {
            // The two tests are exact opposites, so exactly one of them runs.
            if (stoneapple != null && stoneapple.activeSelf)
                Destroy(gameObject);
            if (stoneapple == null || !stoneapple.activeSelf)
            {
                ((StoneController) apple.GetComponent(typeof(StoneController))).OnDeath();
                Destroy(gameObject);
            }
        }
    }

    public virtual void Main()
    {
    }
}
