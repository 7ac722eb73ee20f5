/*
 * When an object tagged "Parent" enters, it runs the worm's death once. If that object has a
 * PinkController, the worm parent's AudioSource is muted, a hit sound plays and the object
 * super-jumps. The worm then plays its death animation while the object's EnemyDestroyPlayer_Pink
 * is off. After one second a pop sounds, star particles appear, the worm parent is destroyed and
 * EnemyDestroyPlayer_Pink is turned back on.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class FlyingWormDeathTrigger_Pink : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform wormStarParticles;
    public GameObject worm;
    public GameObject wormParent;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    private bool dying;

    public FlyingWormDeathTrigger_Pink()
    {
        jumpHeight = 5f;
    }

    public virtual System.Collections.IEnumerator OnTriggerEnter(Collider col)
    {
        PinkController controller = (PinkController) col.GetComponent(typeof(PinkController));
        // dying keeps a re-entry during the wait below from running the death again.
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (controller != null)
            {
                ((AudioSource) wormParent.GetComponent(typeof(AudioSource))).enabled = false;
                // The clip plays at a point 5 units along world z from the main camera.
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(jumpHeight);
            }

            worm.GetComponent<Animation>().Play("BookDeath");
            ((EnemyDestroyPlayer_Pink) col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;
            // Because this handler returns IEnumerator, Unity runs it as a coroutine, so this wait
            // does not stall the frame.
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            // The particles spawn 2 units above the worm.
            UnityEngine.Object.Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0),
                wormStarParticles.transform.rotation);
            Destroy(wormParent);
            ((EnemyDestroyPlayer_Pink) col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = true;
        }
    }

    public virtual void Main()
    {
    }
}
