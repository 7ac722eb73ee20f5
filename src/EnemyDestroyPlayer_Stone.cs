/*
 * Handles the player being struck while a StoneController on the same object drives it.
 * OnControllerColliderHit checks the tag of whatever the character controller touched against four
 * tags: "EnemyWorm", "ChefKnife", "Danger" and "bullet1". On a match it clears canHit and calls
 * the controller's OnDeath. While hitCount is below 3 it also runs a recovery sequence: a hit
 * sound, near-frozen time, a flash and hit animation, enemy death triggers and the pause control
 * switched off, then everything restored. Awake and Start cache the scene objects this sequence
 * touches. The red and stone flags choose which player model animates, and the red path also tints
 * the flash object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Each hit branch follows the same steps, and only the target model and the color flash differ. A
/// change made to one branch must be copied into the other seven.
/// </summary>
[Serializable]
public class EnemyDestroyPlayer_Stone : MonoBehaviour
{
    /// <summary>
    /// Object tagged "ColorFlash", found in Awake; only the red branches change its material color.
    /// </summary>
    private GameObject appleColor;

    /// <summary>
    /// Index 0 is the color set when a hit lands and index 1 the color set once recovery ends, so
    /// the array needs at least two entries.
    /// </summary>
    public Color[] colors;

    /// <summary>
    /// Model tagged "Player" that plays "RedHit" in the red branches.
    /// </summary>
    private GameObject redapple;

    /// <summary>
    /// Model tagged "Player2"; it is looked up again on each call that reaches the stone branch,
    /// not cached in Awake.
    /// </summary>
    private GameObject stoneapple;

    /// <summary>
    /// Both flags can be true together, because the red block and the stone block are checked one
    /// after the other rather than as alternatives.
    /// </summary>
    public bool red;

    public bool stone;

    /// <summary>
    /// Read here but never changed. Once it reaches 3, a hit only clears canHit and calls OnDeath,
    /// and no CanHit is scheduled.
    /// </summary>
    public int hitCount;

    /// <summary>
    /// Gate checked by every branch; cleared on the first matching hit so later contacts are
    /// ignored until CanHit runs.
    /// </summary>
    public bool canHit;

    public AudioClip audioHit;

    private GameObject pauseButton;

    /// <summary>
    /// Gathered once in Start; entries may later be destroyed, so every loop over them checks for
    /// null first.
    /// </summary>
    private GameObject[] enemyTriggers;

    /// <summary>
    /// Taken from this same GameObject; every hit branch calls its OnDeath, so the component must
    /// be present.
    /// </summary>
    private StoneController controllerScript;

    /// <summary>
    /// Sizes colors to two entries so both indices exist before the Inspector supplies values, and
    /// starts in the red, hittable state.
    /// </summary>
    public EnemyDestroyPlayer_Stone()
    {
        colors = new Color[2];
        red = true;
        canHit = true;
    }

    /// <summary>
    /// Uses tag lookups, so the tagged objects must exist and be active when this runs. The
    /// "Player" object must carry an Animation with a "RedHit" clip, or the wrapMode access fails.
    /// </summary>
    public virtual void Awake()
    {
        pauseButton = GameObject.FindWithTag("GameController");
        redapple = GameObject.FindWithTag("Player");
        // WrapMode.Once makes the clip play a single time instead of looping. The hit branches set
        // it again before each play.
        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
        appleColor = GameObject.FindWithTag("ColorFlash");
    }

    public virtual void Start()
    {
        // FindGameObjectsWithTag returns only active objects, so triggers that are inactive at
        // Start are never toggled by this script.
        enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
        controllerScript = (StoneController)GetComponent(typeof(StoneController));
    }

    /// <summary>
    /// Called at the start of each hit branch so that repeated contacts in the following frames do
    /// not trigger the sequence again.
    /// </summary>
    public virtual void NoHit()
    {
        canHit = false;
    }

    /// <summary>
    /// Invoked by name through Invoke("CanHit", 3f), so renaming it breaks the hit cooldown.
    /// </summary>
    public virtual void CanHit()
    {
        canHit = true;
    }

    /// <summary>
    /// Declared as IEnumerator so the recovery sequence can wait between steps. Each branch pauses
    /// for about one real second of near-stopped time plus two seconds of normal time before
    /// restoring the scene.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        // A disabled component does nothing here, even though the character controller can still
        // report contacts.
        if (this.enabled)
        {
            // Because canHit is cleared at the start of a match, at most one of the four red
            // checks acts per call. The stone block is also skipped afterward, since canHit stays
            // false until CanHit fires three scaled seconds later.
            if (red)
            {
                // canHit is checked after the tag. A second contact with a worm while canHit is
                // false is therefore a no-op.
                if (hit.gameObject.tag == "EnemyWorm" && canHit)
                {
                    NoHit();
                    // OnDeath runs before the hitCount check, so it is called even when the
                    // recovery sequence is skipped.
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        // Slows the game almost to a stop without reaching zero, so the waits and
                        // animation speed below can still be worked out from timeScale.
                        Time.timeScale = 0.0001f;
                        // Collisions between layers 9 and 10 stay off for the whole sequence and
                        // are turned back on as the last step of the branch.
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.GetComponent<Renderer>().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent<Animation>().Play("RedHit");
                        // Speed is 1 / 0.0001 = 10000, which offsets the slowed clock so "RedHit"
                        // plays at its normal pace in real time.
                        redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        // Turning the death triggers off while the player recovers means they
                        // cannot fire during the sequence.
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        // Invoke counts scaled time. The slowed second adds only about 0.0001 s,
                        // so canHit returns about one second after the 2-second wait ends, not
                        // during the sequence.
                        Invoke("CanHit", 3f);
                        // Hidden for the length of the sequence. The null check covers a scene
                        // with nothing tagged "GameController".
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        // WaitForSeconds uses scaled time: 1 × 0.0001 = 0.0001 scaled seconds,
                        // which lasts about one real second at this timeScale.
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        // Normal speed resumes before this wait, so the player moves again while
                        // triggers and the pause control stay off for two more seconds.
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        // Restores the flash object to its second color only after both waits.
                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        // Turned back on last, so those layers ignore each other for the whole
                        // recovery window.
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }

                // Same sequence as the worm branch; only the tag differs.
                if (hit.gameObject.tag == "ChefKnife" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.GetComponent<Renderer>().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent<Animation>().Play("RedHit");
                        redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }

                // Same sequence again, for objects tagged "Danger".
                if (hit.gameObject.tag == "Danger" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.GetComponent<Renderer>().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent<Animation>().Play("RedHit");
                        redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }

                // Unlike the other three tags, the projectile itself is removed.
                if (hit.gameObject.tag == "bullet1" && canHit)
                {
                    NoHit();
                    // Destroy takes effect at the end of the frame, so OnDeath and the sequence
                    // below still run in this call.
                    UnityEngine.Object.Destroy(hit.gameObject);
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.GetComponent<Renderer>().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent<Animation>().Play("RedHit");
                        redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                        // The bullet is gone by now, so the stone checks below cannot read its tag.
                        yield break;
                    }
                }
            }

            // Stone variant: the same sequence, but it animates the "Player2" model and never
            // touches the flash object's color.
            if (stone)
            {
                // Found on each call; if nothing is tagged "Player2", the animation calls below
                // fail once a hit matches.
                stoneapple = GameObject.FindWithTag("Player2");
                // These four checks mirror the red ones, and canHit again limits each call to one
                // acting branch.
                if (hit.gameObject.tag == "EnemyWorm" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.GetComponent<Animation>().Play("RedHit");
                        stoneapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        // No color reset here, because the stone branches never set the flash
                        // color.
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }

                if (hit.gameObject.tag == "ChefKnife" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.GetComponent<Animation>().Play("RedHit");
                        stoneapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }

                if (hit.gameObject.tag == "Danger" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.GetComponent<Animation>().Play("RedHit");
                        stoneapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }

                // The projectile is destroyed as in the red path, but this branch does not end the
                // method early. No checks follow it anyway.
                if (hit.gameObject.tag == "bullet1" && canHit)
                {
                    NoHit();
                    UnityEngine.Object.Destroy(hit.gameObject);
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.GetComponent<Animation>().Play("RedHit");
                        stoneapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(false);
                            }
                        }

                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(false);
                        }

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                        {
                            pauseButton.SetActive(true);
                        }

                        foreach (GameObject go in enemyTriggers)
                        {
                            if (go != null)
                            {
                                go.SetActive(true);
                            }
                        }

                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    public virtual void Main()
    {
    }
}
