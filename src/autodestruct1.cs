/*
 * Removes a spawned object after a fixed lifetime, and keeps its collider a trigger while it is 2
 * or more units from the "Parent"-tagged object and solid when closer.
 */
using System;
using UnityEngine;

[Serializable]
public class autodestruct1 : MonoBehaviour
{
    public float lengthOfLife;

    private GameObject player;

    private Vector3 playerDistance;

    public autodestruct1()
    {
        lengthOfLife = 2f;
    }

    public virtual void Awake()
    {
        // Looked up once here; Update reads its position every frame.
        player = GameObject.FindWithTag("Parent");
        if (gameObject != null)
        {
            Destroy(gameObject, lengthOfLife);
        }
    }

    public virtual void Update()
    {
        playerDistance = player.transform.position - transform.position;
        if (playerDistance.magnitude >= 2f)
        {
            GetComponent<Collider>().isTrigger = true;
        }
        else
        {
            GetComponent<Collider>().isTrigger = false;
        }
    }

}
