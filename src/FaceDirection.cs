/*
 * Each frame, rolls the object about its local x axis by an angle proportional to how far it moved
 * along world x since the last frame. It turns one way on positive horizontal input and the other
 * way on negative input.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class FaceDirection : MonoBehaviour
{
    public float rotateSpeed;
    private Vector3 lastPos;

    public FaceDirection()
    {
        rotateSpeed = 60;
    }

    public virtual void Update()
    {
        Vector3 input = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
        Vector3 delta = transform.position - lastPos;
        lastPos = transform.position;
        // For example, moving 0.05 units with rotateSpeed 60 gives a 3-degree roll. With no input
        // the roll is skipped, but lastPos still updates.
        float rollAngle = delta.x * rotateSpeed;
        if (input.x > 0)
        {
            print("moving right");
            transform.Rotate(rollAngle, 0, 0);
        }

        if (input.x < 0)
        {
            print("moving left");
            transform.Rotate(-rollAngle, 0, 0);
        }
    }

    public virtual void Main()
    {
    }
}
