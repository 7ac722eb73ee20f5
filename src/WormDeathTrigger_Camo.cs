/*
 * Kills a worm when a collider tagged Parent enters: a CamoController on it gets SuperJump and the
 * worm's sound is cut, patrol stops, the death animation plays and the collider's
 * EnemyDestroyPlayer_Camo is off for one second. Pop sound and star particles follow, then the
 * worm is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WormDeathTrigger_Camo : MonoBehaviour
{
    public float jumpHeight = 5;
    public object controller;
    public Transform wormStarParticles;
    public GameObject worm;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    bool dying;

    IEnumerator OnTriggerEnter(Collider col)
    {
        // A Parent collider without CamoController skips the sound and jump but still kills the
        // worm.
        var controller = col.GetComponent(typeof(CamoController)) as CamoController;

        // dying keeps a re-entry during the wait below from running the death again.
        if (col.CompareTag("Parent") && !dying)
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
            (col.GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo).enabled = false;

            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            // Destroy takes effect at frame end, so the next line still runs.
            Destroy(worm);
            (col.GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo).enabled = true;

        }
    }
}
