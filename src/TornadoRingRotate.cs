/*
 * Spins the object about its local up axis at rotateSpeed degrees per second.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TornadoRingRotate : MonoBehaviour
{

    public float rotateSpeed = 200;



    void LateUpdate()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);

    }


}
