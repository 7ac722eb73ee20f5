/*
 * Aims at a target within viewDist, pitch included, and fires a two-bullet volley once per
 * eligible whole second, skipping seconds divisible by cadence. attack keeps the last fired second
 * in faireFeu, so only the first frame of each second shoots.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class turretIA2 : MonoBehaviour
{
    public Transform cible;

    public int amorti;

    public Transform balle;

    public object faireFeu;

    public float balleSpeed;

    public int cadence;

    public float viewDist;

    public AudioClip weaponsSounds;

    public turretIA2()
    {
        amorti = 1;
        balleSpeed = 1800f;
        cadence = 4;
        viewDist = 15f;
    }

    public virtual void Update()
    {
        if (cible != null && !((cible.position - transform.position).magnitude >= viewDist))
        {
            Quaternion lookRotation = Quaternion.LookRotation(cible.position - transform.position);
            // amorti damps the turn: each frame closes a deltaTime*amorti fraction of the
            // remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * (float)amorti);
            int time = (int)Time.time;
            int remainder = time % cadence;
            if (remainder != 0)
            {
                attack(time);
            }
        }
    }

    public virtual void attack(object chrono)
    {
        if (!RuntimeServices.EqualityOperator(chrono, faireFeu))
        {
            // Both shots start at the named children "depart" and "depart2" and fly along the
            // turret's current forward, which may still lag behind the target.
            Transform bullet1 = Instantiate(balle, transform.Find("depart").position, Quaternion.identity);
            bullet1.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            GetComponent<AudioSource>().PlayOneShot(weaponsSounds);
            Transform bullet2 = Instantiate(balle, transform.Find("depart2").position, Quaternion.identity);
            bullet2.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            faireFeu = chrono;
        }
    }

}
