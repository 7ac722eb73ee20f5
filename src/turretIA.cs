/*
 * Turns toward a target within viewDist and fires single shots through a coroutine that is started
 * on every eligible frame. Each shot waits half a second, and every third one adds a one-second
 * pause. The counter is shared by all running copies of the coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class turretIA : MonoBehaviour
{
    public Transform target;

    public int rotateSpeed;

    public Transform bullet;

    public float projectileSpeed;

    public float viewDist;

    public AudioClip weaponsSounds;

    public GameObject firePoint;

    public int counter;

    public turretIA()
    {
        rotateSpeed = 1;
        projectileSpeed = 1800f;
        viewDist = 15f;
    }

    public virtual void Update()
    {
        if (target != null)
        {
            RaycastHit hitInfo = default(RaycastHit);
            Vector3 direction = target.position - transform.position;
            float magnitude = direction.magnitude;
            // The ray only has to hit some collider in the target's direction; hitInfo is never
            // compared with target.
            if (Physics.Raycast(transform.position, direction, out hitInfo))
            {
                // Flattening happens after the magnitude is taken, so height still counts in the
                // range check while the rotation stays yaw only.
                direction.y = 0f;
                if (!(magnitude >= viewDist))
                {
                    Quaternion lookRotation = Quaternion.LookRotation(direction);
                    // Each frame closes a deltaTime*rotateSpeed fraction of the remaining angle,
                    // about 1/60 at 60 fps.
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * (float)rotateSpeed);
                    StartCoroutine("DelayedShot", 0.5f);
                }
            }
        }
    }

    public virtual IEnumerator DelayedShot(float delay)
    {
        yield return new WaitForSeconds(0.5f);
        counter++;
        if (counter >= 3)
        {
            yield return new WaitForSeconds(1f);
            counter = 0;
        }
        StopCoroutine("DelayedShot");
        Transform shot = Instantiate(bullet, firePoint.transform.position, transform.rotation);
        shot.GetComponent<Rigidbody>().AddForce(transform.forward * projectileSpeed);
        GetComponent<AudioSource>().PlayOneShot(weaponsSounds);
    }

}
