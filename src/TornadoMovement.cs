/*
 * Moves a spinning rigidbody along a loop of three points: where it starts, the object tagged
 * snowBall, and the object tagged snowMan. Each Update spins the object and calls Tornado. Tornado
 * aims the velocity at the current point and moves to the next point on arrival. The third lap
 * count destroys the object and spawns an explosion and a sound.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class TornadoMovement : MonoBehaviour
{
    public Transform[] pathpoint;

    public int currentPathPoint;

    public float speed = 30;

    public bool loop = true;
    public bool canCount = true;
    public int pathCount;

    public AudioClip forceSound;
    public GameObject forceExplosion;

    public bool canHit = true;
    public AudioClip appleHit;


    void Awake()
    {



        // Slot 0 is overwritten with a point left where this object starts, so the array needs at
        // least three elements or these writes throw.
        pathpoint[0] = new GameObject("TornadoStart").transform;
        pathpoint[0].position = this.transform.position;
        pathpoint[1] = GameObject.FindWithTag ("snowBall").transform;
        pathpoint[2] = GameObject .FindWithTag ("snowMan").transform;



    }

    void Update()
    {


        transform.Rotate(Vector3.up * Time.deltaTime * 1000);
        Tornado();

    }


    void Tornado()
    {
        Vector3 velocity = Vector3.zero;

        // Within 1 unit of the target the index advances, and the velocity read from the rigidbody
        // is written back unchanged, so it coasts for that frame.
        if (currentPathPoint < pathpoint.Length)
        {
            var targetPoint = pathpoint[currentPathPoint].position;
            var moveDirection = targetPoint - transform.position;
            velocity = GetComponent<Rigidbody>().velocity;

            if (moveDirection.magnitude < 1)
                currentPathPoint++;
            else
                velocity = moveDirection.normalized * speed;



        }
        else
        {
            // velocity is still zero here, so the rigidbody stops for the wrap frame, and with
            // loop off it stays stopped.
            if (loop)
                currentPathPoint = 0;
        }


        GetComponent<Rigidbody>().velocity = velocity;



        // Index 2 means the snowBall point was just reached. The latch counts this once per lap
        // and index 1 re-arms it. With the default loop, the third arrival at snowBall makes
        // pathCount 3.
        if (currentPathPoint == 2)
        {

            if (canCount == true)
            {

                pathCount++;
                canCount = false;
            }
        }

        if (currentPathPoint == 1)
        {

            canCount = true;

        }



        if (pathCount >= 3)
        {
            Destroy(this.gameObject);

            Instantiate(forceExplosion, this.transform.position, Quaternion.identity);
            AudioSource.PlayClipAtPoint(forceSound, Camera.main.transform.position + new Vector3(0, 0, 5));

        }





    }



    /// <summary>
    /// A Parent-tagged object touching the trigger gets a Life message and the hit clip on its own
    /// AudioSource.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        if (gameObject != null)
        {

            if (other.tag == "Parent" && canHit == true)
            {
                other.SendMessage("Life", SendMessageOptions.DontRequireReceiver);
                canHit = false;
                other.GetComponent<AudioSource>().PlayOneShot(appleHit);



                // Sets canHit again after two seconds, so a touching player is hurt at most once per
                // two seconds.
                yield return new WaitForSeconds(2);
                canHit = true;

            }
        }

    }



}
