/*
 * Removes itself half a second after it appears. If it touches anything tagged "Parent" first, it
 * calls OnDeath on the VampireController of the "Parent" object found in Awake, then destroys
 * itself.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class Explosion_Vampire : MonoBehaviour
{
    private GameObject apple;

    public virtual void Awake()
    {
        apple = GameObject.FindWithTag("Parent");
        Destroy(gameObject, 0.5f);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Parent")
        {
            ((VampireController) apple.GetComponent(typeof(VampireController))).OnDeath();
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
