/*
 * Spins a turret about its vertical axis while a target is within viewDist. Under the same
 * per-second gating as the fixed turret, it fires four bullets in a cross: forward, backward, left
 * and right. Once the target is out of range, the turret stops turning.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class rotativeTurret : MonoBehaviour
{
    public float rotationSpeed;

    public Transform cible;

    public Transform balle;

    /// <summary>
    /// Boxed whole second of the last volley; attack fires only when the current second differs
    /// from it.
    /// </summary>
    public object faireFeu;

    public float balleSpeed;

    public int cadence;

    public bool rotationOn;

    public float viewDist;

    public AudioClip weaponsSounds;

    public rotativeTurret()
    {
        rotationSpeed = 0.8f;
        balleSpeed = 1800f;
        cadence = 6;
        rotationOn = true;
        viewDist = 15f;
    }

    public virtual void Update()
    {
        bool rotating = true;
        if (!((cible.position - transform.position).magnitude >= viewDist))
        {
            rotationOn = true;
            int time = (int)Time.time;
            // With cadence 6, seconds 1 to 5 fire and every sixth second is skipped.
            int remainder = time % cadence;
            if (remainder != 0)
            {
                attack(time);
            }
        }
        else
        {
            rotationOn = false;
        }
        if (rotationOn == rotating)
        {
            // Adds rotationSpeed degrees of yaw each frame, so the turn rate follows the frame
            // rate.
            transform.Rotate(new Vector3(0f, rotationSpeed, 0f));
        }
        else
        {
            transform.Rotate(new Vector3(0f, 0f, 0f));
        }
    }

    public virtual void attack(object chrono)
    {
        if (!RuntimeServices.EqualityOperator(chrono, faireFeu))
        {
            Transform bullet1 = Instantiate(balle, transform.Find("depart").position, Quaternion.identity);
            bullet1.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            GetComponent<AudioSource>().PlayOneShot(weaponsSounds);
            Transform bullet2 = Instantiate(balle, transform.Find("depart2").position, Quaternion.identity);
            // Negating balleSpeed, or using transform.right, gives the backward, left and right
            // shots.
            bullet2.GetComponent<Rigidbody>().AddForce(transform.forward * (0f - balleSpeed));
            Transform bullet3 = Instantiate(balle, transform.Find("depart3").position, Quaternion.identity);
            bullet3.GetComponent<Rigidbody>().AddForce(transform.right * (0f - balleSpeed));
            Transform bullet4 = Instantiate(balle, transform.Find("depart4").position, Quaternion.identity);
            bullet4.GetComponent<Rigidbody>().AddForce(transform.right * balleSpeed);
            faireFeu = chrono;
        }
    }

}
