/*
 * Fires a stationary nine-shot volley while a target is within viewDist, at most once per whole
 * second of game time. Update checks the distance and the integer second, then hands the second to
 * attack. attack compares it with the second stored in faireFeu, so later frames within the same
 * second fire nothing more.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class fixTurretIA : MonoBehaviour
{
    public Transform cible;

    public Transform balle;

    public float viewDist;

    /// <summary>
    /// Boxed whole second of the last volley. It starts null, so the first eligible second fires.
    /// </summary>
    public object faireFeu;

    public float balleSpeed;

    public int cadence;

    public AudioClip weaponsSounds;

    public fixTurretIA()
    {
        viewDist = 15f;
        balleSpeed = 1800f;
        cadence = 4;
    }

    public virtual void Update()
    {
        // The distance must be strictly below viewDist; at exactly 15 units nothing fires.
        if (cible != null && !((cible.position - transform.position).magnitude >= viewDist))
        {
            int time = (int)Time.time;
            // Seconds that are multiples of cadence are skipped. With cadence 4, seconds 1, 2 and
            // 3 fire and second 4 is silent; second 0 is skipped too.
            int remainder = time % cadence;
            if (remainder != 0)
            {
                attack(time);
            }
        }
    }

    public virtual void attack(object chrono)
    {
        // Each muzzle is a child transform found by name. Every bullet spawns unrotated and is
        // pushed along the turret's forward with balleSpeed, and the sound plays once per volley.
        if (!RuntimeServices.EqualityOperator(chrono, faireFeu))
        {
            Transform bullet1 = Instantiate(balle, transform.Find("depart").position, Quaternion.identity);
            bullet1.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            GetComponent<AudioSource>().PlayOneShot(weaponsSounds);
            Transform bullet2 = Instantiate(balle, transform.Find("depart2").position, Quaternion.identity);
            bullet2.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet3 = Instantiate(balle, transform.Find("depart3").position, Quaternion.identity);
            bullet3.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet4 = Instantiate(balle, transform.Find("depart4").position, Quaternion.identity);
            bullet4.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet5 = Instantiate(balle, transform.Find("depart5").position, Quaternion.identity);
            bullet5.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet6 = Instantiate(balle, transform.Find("depart6").position, Quaternion.identity);
            bullet6.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet7 = Instantiate(balle, transform.Find("depart7").position, Quaternion.identity);
            bullet7.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet8 = Instantiate(balle, transform.Find("depart8").position, Quaternion.identity);
            bullet8.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            Transform bullet9 = Instantiate(balle, transform.Find("depart9").position, Quaternion.identity);
            bullet9.GetComponent<Rigidbody>().AddForce(transform.forward * balleSpeed);
            // Recording the second here is what stops the following frames of that second from
            // firing again.
            faireFeu = chrono;
        }
    }

}
