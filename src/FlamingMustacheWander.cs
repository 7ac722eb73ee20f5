/*
 * Steers a Rigidbody through an ordered list of path points and moves to the next point once
 * within one unit of the current one. While more than 2 degrees off the heading, it keeps its
 * existing velocity and turns toward the point; otherwise it drives straight at it. Past the last
 * point it halts, and when loop is set it restarts at slot 0, which Awake placed at the start
 * position.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class FlamingMustacheWander : MonoBehaviour
{
    public Transform[] pathpoint;
    public int currentPathPoint;
    public float speed;
    public bool loop;
    public float rotateSpeed;
    public GameObject mustache;
    private Quaternion enemyRotate;

    public FlamingMustacheWander()
    {
        speed = 5;
        loop = true;
        rotateSpeed = 500;
    }

    public virtual void Awake()
    {
        // Slot 0 is replaced by a point left at this object's start position, so looping returns
        // there; the array must hold at least one element.
        pathpoint[0] = new GameObject("MustacheStart").transform;
        pathpoint[0].position = transform.position;
    }

    public virtual void Update()
    {
        Vector3 velocity = default(Vector3);
        if (currentPathPoint < Extensions.get_length(pathpoint))
        {
            Vector3 target = pathpoint[currentPathPoint].position;
            Vector3 moveDirection = target - transform.position;
            velocity = GetComponent<Rigidbody>().velocity;
            if (moveDirection.magnitude < 1)
            {
                // The index advances, but this frame still steers toward the point just reached.
                currentPathPoint++;
            }

            float angle = Vector3.Angle(moveDirection, transform.forward);
            if (angle > 2f)
            {
                // The direction keeps its vertical part, so the body also pitches toward points at
                // other heights.
                enemyRotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate,
                    rotateSpeed * Time.deltaTime);
            }
            else
            {
                // For example, speed 5 gives 5 units per second toward the point, whatever the
                // distance.
                velocity = moveDirection.normalized * speed;
            }
        }
        else
        {
            if (loop)
            {
                currentPathPoint = 0;
            }
        }

        // Past the end, velocity stays at zero, so the body stops; with loop set it sets off from
        // slot 0 on the next frame.
        GetComponent<Rigidbody>().velocity = velocity;
    }

    public virtual void Main()
    {
    }
}
