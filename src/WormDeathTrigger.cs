/*
 * Kills a patrolling worm when the object tagged Parent enters this trigger: the worm's sound and
 * patrol stop, the player is launched with SuperJump and the death animation plays. The player's
 * EnemyDestroyPlayer is off for a one-second wait, after which a pop sound and star particles 2
 * units above the worm play, the component is switched back on and the worm is deactivated.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WormDeathTrigger : MonoBehaviour
{
    public float jumpHeight = 5;
    public Transform wormStarParticles;
    public GameObject worm;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    RedController controller;
    GameObject apple;
    EnemyDestroyPlayer enemyDestroyPlayer;
    WormPatrol wormPatrol; 
    bool dying;
    void Start()
    {
        apple = GameObject.FindWithTag("Parent");
        // Cached once, so the Parent object and worm must exist with these components when Start
        // runs.
        controller = apple.GetComponent(typeof(RedController)) as RedController;
        enemyDestroyPlayer = apple.GetComponent(typeof(EnemyDestroyPlayer)) as EnemyDestroyPlayer;
        wormPatrol = worm.GetComponent(typeof(WormPatrol)) as WormPatrol;
    }

    IEnumerator OnTriggerEnter(Collider col)
    {
        // dying keeps a re-entry during the wait below from running the death again.
        if (col.gameObject == apple && !dying)
        {
            dying = true;
            if (controller != null)
            {
                (worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(jumpHeight);
            }

            wormPatrol.enabled = false;
            worm.GetComponent<Animation>().Play("wormdie");
            enemyDestroyPlayer.enabled = false;

            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            enemyDestroyPlayer.enabled = true;
            worm.SetActive(false);

        }
    }
}
