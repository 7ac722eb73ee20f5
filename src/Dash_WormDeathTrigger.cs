/*
 * Kills a worm enemy when the player object tagged Parent enters this trigger. It stops the worm's
 * patrol and sound and plays its death animation. After one second it plays a pop, spawns star
 * particles, asks DashScore to count the kill and deactivates the worm. Awake finds the player and
 * records the loaded level index, which Start uses to decide whether to fetch the player's
 * lightning controller and Dash_EnemyDestroyPlayer.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Dash_WormDeathTrigger : MonoBehaviour
{
    public float jumpHeight = 5f;
    public Transform wormStarParticles;
    public GameObject worm;
    GameObject apple;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    
    DashScore dashScore;
    Dash_EnemyDestroyPlayer enemyDestroyPlayer;
    WormPatrol wormPatrol;

    DashController_Lightning controller;
    int loadedLevel;

    AudioSource wormAudioSource;
    bool dying;
    
    public void Awake()
    {
        apple = GameObject.FindWithTag("Parent");   
        loadedLevel = Application.loadedLevel;
    }
    
    
    public void Start()
    {
        wormAudioSource = (AudioSource)worm.GetComponent(typeof(AudioSource));
        dashScore = (DashScore)apple.GetComponent(typeof(DashScore));
        wormPatrol = (WormPatrol)worm.GetComponent(typeof(WormPatrol));
        // On level index 66, controller and enemyDestroyPlayer stay null, so the later level
        // checks skip the bounce and the enable toggles.
        if (loadedLevel != 66)
        {
            controller = (DashController_Lightning)apple.GetComponent(typeof(DashController_Lightning));
            enemyDestroyPlayer = (Dash_EnemyDestroyPlayer)apple.GetComponent(typeof(Dash_EnemyDestroyPlayer));
        }
    }

    
    public IEnumerator OnTriggerEnter(Collider col)
    {
        // dying keeps a re-entry during the wait below from running the death again.
        if (col.gameObject == apple && !dying)
        {
            dying = true;
            // The hit sound, the muting of the worm's audio and the SuperJump bounce happen only
            // when a controller was found.
            if (controller != null)
            {
                wormAudioSource.enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0f, 0f, 5f));
                if (loadedLevel != 66)
                    controller.SuperJump(jumpHeight);
            }
            wormPatrol.enabled = false;
            worm.GetComponent<Animation>().Play("wormdie");
            // enemyDestroyPlayer stays off for the one-second death and is turned back on below.
            if (loadedLevel != 66)
                enemyDestroyPlayer.enabled = false;
            yield return new WaitForSeconds(1);
            apple.GetComponent<AudioSource>().PlayOneShot(enemyPop);
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            if (loadedLevel != 66)
                enemyDestroyPlayer.enabled = true;
            // Started by name on DashScore, so the coroutine runs on the player's component
            // instead of this one.
            dashScore.StartCoroutine("CanAddKill");
            worm.SetActive(false);
        }
    }
}
