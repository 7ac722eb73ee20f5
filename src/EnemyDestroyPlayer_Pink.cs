/*
 * Handles the character controller touching a dangerous object. On a matching tag it closes the
 * hit gate, destroys bullets and calls the PinkController's OnDeath. While hitCount is below 3 it
 * also plays a hit sequence: time nearly freezes, collisions between layers 9 and 10 are ignored,
 * a flash object is tinted and the RedHit animation plays, with the pause button and death
 * triggers hidden until about three seconds later. The red and pink flags choose which apple and
 * flash object are used, and canHit is the shared gate that NoHit closes and a delayed CanHit call
 * reopens.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
[Serializable]
public class EnemyDestroyPlayer_Pink : MonoBehaviour
{
    private GameObject appleColor;
    private GameObject appleColor2;
    public Color[] colors;
    private GameObject redapple;
    private GameObject pinkapple;
    public bool red;
    public bool pink;
    public int hitCount;
    public bool canHit;
    public AudioClip audioHit;
    private GameObject pauseButton;
    private GameObject[] enemyTriggers;
    private PinkController controllerScript;

    public EnemyDestroyPlayer_Pink()
    {
        // Four slots: 0 and 1 hold the red flash and restore colours, 2 and 3 the pink ones.
        colors = new Color[4];
        red = true;
        canHit = true;
    }

    public virtual void Awake()
    {
        red = true;
        pauseButton = GameObject.FindWithTag("GameController");
        redapple = GameObject.FindWithTag("Player");
        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
        appleColor = GameObject.FindWithTag("ColorFlash");
    }

    public virtual void Start()
    {
        enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
        controllerScript = GetComponent<PinkController>();
    }

    public virtual void NoHit()
    {
        canHit = false;
    }

    public virtual void CanHit()
    {
        canHit = true;
    }

    /// <summary>
    /// Returning IEnumerator lets Unity run this as a coroutine, so the waits below pause only this
    /// hit sequence. A contact with any tag outside dangerTags falls through every continue and
    /// changes nothing.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (!enabled)
        {
            yield break;
        }

        string[] dangerTags = { "EnemyWorm", "EnemySpider", "ChefKnife", "Danger", "bullet1" };

        if (red)
        {
            foreach (string dangerTag in dangerTags)
            {
                // Checking canHit per entry means a contact during the lockout is ignored.
                if (hit.gameObject.tag != dangerTag || !canHit)
                {
                    continue;
                }

                NoHit();
                if (dangerTag == "bullet1")
                {
                    Object.Destroy(hit.gameObject);
                }
                controllerScript.OnDeath();
                // From this count on, OnDeath is still called but no sound, slowdown or flash
                // follows.
                if (hitCount >= 3)
                {
                    continue;
                }

                GetComponent<AudioSource>().PlayOneShot(audioHit);
                Time.timeScale = 0.0001f;
                Physics.IgnoreLayerCollision(9, 10, true);
                appleColor.GetComponent<Renderer>().material.color = colors[0];
                Animation redAnimation = redapple.GetComponent<Animation>();
                redAnimation["RedHit"].wrapMode = WrapMode.Once;
                redAnimation.Play("RedHit");
                // With timeScale at 0.0001 the speed becomes 10000, so the animation runs at
                // normal pace in real time.
                redAnimation["RedHit"].speed = 1f / Time.timeScale;
                SetTriggersActive(false);
                // Invoke counts scaled time, and the near-frozen second adds almost nothing to it.
                // The gate therefore reopens about one real second after the two-second wait below
                // ends.
                Invoke("CanHit", 3f);
                if (pauseButton != null)
                {
                    pauseButton.SetActive(false);
                }

                // WaitForSeconds uses scaled time: 1 × 0.0001 = 0.0001 scaled seconds, which at
                // timeScale 0.0001 lasts about one real second.
                yield return new WaitForSeconds(1 * Time.timeScale);
                Time.timeScale = 1f;
                // After normal speed returns, the pause button, triggers and collisions stay off
                // for two more seconds.
                yield return new WaitForSeconds(2f);

                if (pauseButton != null)
                {
                    pauseButton.SetActive(true);
                }
                appleColor.GetComponent<Renderer>().material.color = colors[1];
                SetTriggersActive(true);
                Physics.IgnoreLayerCollision(9, 10, false);
            }
        }

        // If the red block has already handled this contact, canHit is still false here, so the
        // pink block skips it.
        if (pink)
        {
            // These are looked up on every contact, not cached in Awake like the red apple.
            appleColor2 = GameObject.FindWithTag("ColorFlash2");
            pinkapple = GameObject.FindWithTag("Player2");

            foreach (string dangerTag in dangerTags)
            {
                if (hit.gameObject.tag != dangerTag || !canHit)
                {
                    continue;
                }

                NoHit();
                if (dangerTag == "bullet1")
                {
                    Object.Destroy(hit.gameObject);
                }
                controllerScript.OnDeath();
                if (hitCount >= 3)
                {
                    continue;
                }

                GetComponent<AudioSource>().PlayOneShot(audioHit);
                Time.timeScale = 0.0001f;
                Physics.IgnoreLayerCollision(9, 10, true);
                // This runs the same sequence as the red block, using the pink apple and colours 2
                // and 3.
                appleColor2.GetComponent<Renderer>().material.color = colors[2];
                Animation pinkAnimation = pinkapple.GetComponent<Animation>();
                pinkAnimation["RedHit"].wrapMode = WrapMode.Once;
                pinkAnimation.Play("RedHit");
                pinkAnimation["RedHit"].speed = 1f / Time.timeScale;
                SetTriggersActive(false);
                Invoke("CanHit", 3f);
                if (pauseButton != null)
                {
                    pauseButton.SetActive(false);
                }

                yield return new WaitForSeconds(1 * Time.timeScale);
                Time.timeScale = 1f;
                yield return new WaitForSeconds(2f);

                if (pauseButton != null)
                {
                    pauseButton.SetActive(true);
                }
                appleColor2.GetComponent<Renderer>().material.color = colors[3];
                SetTriggersActive(true);
                Physics.IgnoreLayerCollision(9, 10, false);
            }
        }
    }

    private void SetTriggersActive(bool active)
    {
        // Null entries are skipped because triggers gathered in Start may have been destroyed
        // since.
        foreach (GameObject trigger in enemyTriggers)
        {
            if (trigger != null)
            {
                trigger.SetActive(active);
            }
        }
    }

    public virtual void Main() { }
}
