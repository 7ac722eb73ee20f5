using System.Collections;
using UnityEngine;

[System.Serializable]
public class Chef_Worm_Death_Trigger_Platformer : MonoBehaviour
{
    public object controller;

    public float jumpHeight = 5;

    public Transform wormStarParticles;

    public GameObject chefWorm;

    public AudioClip wormHit;

    public AudioClip enemyPop;

    private bool dying;

    /// <summary>
    /// Same sequence as the vampire trigger, using PlatformerController and
    /// Platformer_EnemyDestroyPlayer.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider col)
    {
        var controller = ((PlatformerController)col.GetComponent(typeof(PlatformerController)));

        // The hit sound and SuperJump need the PlatformerController, but the death animation, pop
        // and particles run for any collider tagged "Parent".
        // dying keeps a re-entry during the wait below from running the death again.
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (controller != null)
            {
                ((AudioSource)chefWorm.GetComponent(typeof(AudioSource))).enabled = false;
                // Each clip plays five units along world z from the main camera, not at the worm.
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));

                controller.SuperJump(jumpHeight);
            }

            chefWorm.GetComponent<Animation>().Play("chef_die");

            ((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;

            yield return new WaitForSeconds(1);

            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));

            // The particle burst appears two units above the worm and takes the prefab's own
            // rotation.
            Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);

            Destroy(chefWorm);

            ((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = true;

        }
    }
}
