/*
 * Kills the enemy when an object tagged Parent enters this trigger: it disables wormParent's
 * ElfPatrol, spawns star particles two units above worm and destroys wormParent.
 */
using UnityEngine;
using System;

[Serializable]
public class ElfWormDeathTrigger : MonoBehaviour
{
    public float jumpHeight = 5f;
    public object controller;
    public Transform wormStarParticles;
    public GameObject worm;
    public GameObject wormParent;
    public AudioClip wormHit;

    public void OnTriggerEnter(Collider col)
    {
        // A RedController on the entering collider adds the hit sound and a SuperJump bounce of
        // jumpHeight.
        RedController controller = (RedController)col.GetComponent(typeof(RedController));

        if (col.CompareTag("Parent"))
        {
            if (controller != null)
            {
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
                controller.SuperJump(jumpHeight);
            }
            ((ElfPatrol)wormParent.GetComponent(typeof(ElfPatrol))).enabled = false;
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            Destroy(wormParent);
        }
    }
}
