using System.Collections;
using UnityEngine;

[System.Serializable]
public class ChefWormDeathTrigger_Vampire : MonoBehaviour
{
    public object controller;

    public float jumpHeight = 5;

    public Transform wormStarParticles;

    public GameObject chefWorm;

    public AudioClip wormHit;

    public AudioClip enemyPop;

    private bool dying;

    /// <summary>
    /// Unity runs this as a coroutine, so the one-second wait below does not block the frame.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider col)
    {
        var controller = ((VampireController)col.GetComponent(typeof(VampireController)));

        // The hit sound and bounce need the VampireController, but the death animation and pop run
        // for any collider tagged "Parent".
        // dying keeps a re-entry during the wait below from running the death again.
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (controller != null)
            {
                ((AudioSource)chefWorm.GetComponent(typeof(AudioSource))).enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));

                controller.SuperJump(jumpHeight);
            }

            chefWorm.GetComponent<Animation>().Play("chef_die");

            ((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;

            yield return new WaitForSeconds(1);

            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));

            Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);

            // The collider's damage component is turned back on only after the worm is gone.
            Destroy(chefWorm);

            ((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
        }
    }
}
