/*
 * Kills a worm when a collider tagged Parent enters: a PinkController on it gets SuperJump and the
 * worm's sound is cut, patrol stops, the death animation plays and the collider's
 * EnemyDestroyPlayer_Pink is off for one second. Then a pop sound and star particles 2 units above
 * the worm play, wormParent is destroyed and the component is re-enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WormDeathTrigger_Pink : MonoBehaviour
{
    public float jumpHeight = 5;
    public Transform wormStarParticles;
    public GameObject worm;
    public GameObject wormParent;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    bool dying;

    IEnumerator OnTriggerEnter(Collider col)
    {
        var controller = col.GetComponent(typeof(PinkController)) as PinkController;

        // dying keeps a re-entry during the wait below from running the death again.
        if (col.tag == "Parent" && !dying)
        {
            dying = true;
            if (controller != null)
            {
                (worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(jumpHeight);
            }
            
            (worm.GetComponent(typeof(WormPatrol)) as WormPatrol).enabled = false;
            worm.GetComponent<Animation>().Play("wormdie");
            (col.GetComponent(typeof(EnemyDestroyPlayer_Pink)) as EnemyDestroyPlayer_Pink).enabled = false;

            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            // Removes wormParent with its children; Destroy is deferred to frame end, so the
            // following re-enable still runs.
            Destroy(wormParent);
            (col.GetComponent(typeof(EnemyDestroyPlayer_Pink)) as EnemyDestroyPlayer_Pink).enabled = true;

        }
    }
}
