/*
 * Steers a Rigidbody through an ordered list of path points using only the horizontal offset to
 * each point. It turns while more than 2 degrees off the heading, drives straight otherwise, and
 * moves to the next point within one unit. Past the last point it halts, and it restarts at slot 0
 * when loop is set.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class FlamingMustacheWanderFlat : MonoBehaviour
{
    public Transform[] pathpoint;
    public int currentPathPoint;
    public float speed;
    public bool loop;
    public float rotateSpeed;
    public GameObject mustache;
    private Quaternion enemyRotate;

    public FlamingMustacheWanderFlat()
    {
        speed = 5;
        loop = true;
        rotateSpeed = 500;
    }

    public virtual void Awake()
    {
        // Slot 0 is overwritten with a point at this object's start position, so the array needs
        // at least one element.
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
            // Zeroing y makes the distance test and the heading horizontal. For example, a point 3
            // units above and 0.5 units across counts as reached.
            moveDirection.y = 0;
            velocity = GetComponent<Rigidbody>().velocity;
            if (moveDirection.magnitude < 1)
            {
                // This frame still steers toward the point just reached.
                currentPathPoint++;
            }

            float angle = Vector3.Angle(moveDirection, transform.forward);
            if (angle > 2f)
            {
                enemyRotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate,
                    rotateSpeed * Time.deltaTime);
            }
            else
            {
                velocity = moveDirection.normalized * speed;
            }
        }
        else
        {
            if (loop)
            {
                // Velocity stays zero this frame, and the path resumes from the start point on the
                // next one.
                currentPathPoint = 0;
            }
        }

        GetComponent<Rigidbody>().velocity = velocity;
    }

    public virtual void Main()
    {
    }
}
