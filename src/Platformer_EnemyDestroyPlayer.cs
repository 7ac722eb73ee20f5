/*
 * Handles the player being hit while this component is enabled. When the character controller
 * touches an object tagged EnemyWorm, ChefKnife, Danger, EnemySpider or bullet1, it calls OnDeath
 * on the PlatformerController on the same object. While hitCount is under 3, it then plays a hit
 * reaction: game time nearly freezes, collisions between layers 9 and 10 and the gathered
 * EnemyDeathTrigger objects are switched off, the GameController-tagged object is hidden, a
 * material flashes and the RedHit animation plays at a compensating speed. About one real second
 * later time resumes, and two seconds after that everything is restored. The red and yellow flags
 * pick which character and flash object are used, and canHit, cleared on each hit and set again by
 * a delayed CanHit, blocks hits in between.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Public fields are serialized and can be set in the Inspector; the private GameObject references
/// are filled by tag lookups in Awake, Start or the collision handler.
/// </summary>
public class Platformer_EnemyDestroyPlayer : MonoBehaviour
{
    /// <summary>
    /// Renderer target of the red flash, found by the ColorFlash tag in Awake.
    /// </summary>
    GameObject appleColor;
    /// <summary>
    /// Flash target for yellow, looked up by the ColorFlash2 tag on each yellow contact rather than
    /// cached up front.
    /// </summary>
    GameObject appleColor2;
    /// <summary>
    /// Index 0 is the red hit colour and 1 the red rest colour; 2 and 3 are the same pair for
    /// yellow. The array needs at least four entries or the yellow branches throw.
    /// </summary>
    public Color[] colors = new Color[4];
    /// <summary>
    /// Object tagged Player whose RedHit animation is played on red hits.
    /// </summary>
    GameObject redapple;
    /// <summary>
    /// Object tagged Player2; yellow hits play its clip, which is also named RedHit.
    /// </summary>
    GameObject yellowapple;
    /// <summary>
    /// Selects the red branches; it defaults to true, so red hits are handled unless it is cleared.
    /// </summary>
    public bool red = true;
    public bool yellow;
    /// <summary>
    /// Only read here: the reaction runs while this is 0, 1 or 2. At 3 or more a hit still calls
    /// OnDeath and clears canHit, but no CanHit is scheduled, so later hits are ignored until
    /// CanHit is called.
    /// </summary>
    public int hitCount;
    /// <summary>
    /// Guard shared by every branch: true lets the next tagged contact register, false ignores
    /// contacts.
    /// </summary>
    public bool canHit = true;
    /// <summary>
    /// One-shot sound played through this object's AudioSource on each reacting hit.
    /// </summary>
    public AudioClip audioHit;

    /// <summary>
    /// Object tagged GameController, hidden while time is nearly frozen and shown again once the
    /// reaction ends; each use is null-checked, so it may be absent.
    /// </summary>
    GameObject pauseButton;
    /// <summary>
    /// Switched off for the length of the reaction and back on at its end. Filled once in Start, so
    /// triggers created later are not included.
    /// </summary>
    GameObject[] enemyTriggers;

    /// <summary>
    /// Controller on this same GameObject whose OnDeath is called on every registered hit.
    /// </summary>
    PlatformerController controllerScript;

    /// <summary>
    /// Requires an object tagged Player with an Animation holding a RedHit clip; without it the
    /// wrapMode line throws.
    /// </summary>
    public virtual void Awake ()
    {
        pauseButton = GameObject.FindWithTag("GameController");
        redapple = GameObject.FindWithTag("Player");
        // WrapMode.Once makes the clip stop after one pass; every red branch sets it again before
        // playing.
        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
        // FindWithTag returns null when nothing is tagged ColorFlash, and a red hit would then
        // throw when it sets the flash colour.
        appleColor = GameObject.FindWithTag("ColorFlash");
    }

    public virtual void Start()
    {
        // FindGameObjectsWithTag returns only objects active at this moment.
        enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
        // Expects a PlatformerController on the same GameObject; if none exists this is null and
        // the first registered hit throws at OnDeath.
        controllerScript = (PlatformerController)GetComponent(typeof(PlatformerController));
    }

    /// <summary>
    /// Closes the hit window; every branch calls it first, so further contacts during the reaction
    /// are ignored.
    /// </summary>
    public virtual void NoHit()
    {
        canHit = false;
    }

    /// <summary>
    /// Reopens the hit window; here it is only reached by name through Invoke, three scaled seconds
    /// after a reacting hit.
    /// </summary>
    public virtual void CanHit()
    {
        canHit = true;
    }

    /// <summary>
    /// Unity calls this for each contact the CharacterController makes while moving. Because it
    /// yields, the reaction continues over later frames. A contact that matches no tag, or that
    /// arrives while canHit is false, falls through with no effect.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Collision callbacks also reach disabled components, so this check keeps a disabled
        // component from reacting.
        if (enabled)
        {
            if (red)
            {
                // Tag check by string; the branches below repeat one sequence and differ only in
                // the tag they match.
                if (hit.gameObject.tag == "EnemyWorm" && canHit)
                {
                    NoHit();
                    // OnDeath runs on every registered hit, even when hitCount is already 3 or
                    // more and no reaction follows.
                    controllerScript.OnDeath();

                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        // Nearly freezes scaled time instead of zeroing it, so the scaled
                        // WaitForSeconds below can still finish.
                        Time.timeScale = 0.0001f;
                        // Collisions between layers 9 and 10 stay off until the last step of the
                        // reaction.
                        Physics.IgnoreLayerCollision(9, 10, true);
                        // colors[0] is the red hit colour.
                        appleColor.GetComponent<Renderer>().material.color = colors[0];
                        redapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        redapple.GetComponent<Animation>().Play("RedHit");
                        // Speed is the inverse of timeScale, so the clip runs at its normal pace.
                        // With timeScale 0.0001 the speed is 1 / 0.0001 = 10000, and 10000 ×
                        // 0.0001 gives an effective rate of 1. It is set after Play, on the
                        // running state.
                        redapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        // Unity objects destroyed since Start compare equal to null and are
                        // skipped.
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        // Invoke counts scaled time. About 0.0001 scaled seconds pass during the
                        // first real second and 2 during the second wait. The remaining 0.9999
                        // pass after the reaction ends, so canHit returns roughly one real second
                        // after collisions are restored, about four real seconds after the hit.
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        // WaitForSeconds uses scaled time: 1 × 0.0001 = 0.0001 scaled seconds,
                        // which at timeScale 0.0001 lasts about one real second.
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        // Game time resumes at normal speed while collisions, triggers and the hit
                        // colour are still in their hit state.
                        Time.timeScale = 1f;
                        // Two more seconds of normal time pass before everything is restored.
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        // colors[1] returns the flash object to its red rest colour.
                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        // Last step: layers 9 and 10 collide again, though canHit stays false
                        // until the pending CanHit runs.
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Same reaction as the worm branch, for objects tagged ChefKnife.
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
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Same reaction, for objects tagged Danger.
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
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Same reaction, for objects tagged EnemySpider.
                if (hit.gameObject.tag == "EnemySpider" && canHit)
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
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Same reaction for bullet1, except that the projectile is also destroyed.
                if (hit.gameObject.tag == "bullet1" && canHit)
                {
                    NoHit();
                    // Destroy takes effect at the end of the frame, so hit.gameObject stays usable
                    // for the rest of this call.
                    Destroy(hit.gameObject);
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
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor.GetComponent<Renderer>().material.color = colors[1];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
            }

            // Tested after the red block. If red and yellow are both true, a red branch that
            // matched has already cleared canHit, and it is still false when that branch finishes,
            // so the yellow branches skip the same contact.
            if (yellow)
            {
                // Looked up on every yellow contact, even one that matches no tag; a missing
                // ColorFlash2 or Player2 object makes a yellow hit throw.
                appleColor2 = GameObject.FindWithTag("ColorFlash2");
                yellowapple = GameObject.FindWithTag("Player2");
                // The yellow branches mirror the red ones in the same tag order, using the yellow
                // objects and colours 2 and 3.
                if (hit.gameObject.tag == "EnemyWorm" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();

                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        // colors[2] is the yellow hit colour.
                        appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        // The Player2 object must also carry a clip named RedHit.
                        yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        yellowapple.GetComponent<Animation>().Play("RedHit");
                        yellowapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        // colors[3] returns the yellow flash object to its rest colour.
                        appleColor2.GetComponent<Renderer>().material.color = colors[3];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Yellow version of the ChefKnife branch.
                if (hit.gameObject.tag == "ChefKnife" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();

                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        yellowapple.GetComponent<Animation>().Play("RedHit");
                        yellowapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[3];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Yellow version of the Danger branch.
                if (hit.gameObject.tag == "Danger" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();

                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        yellowapple.GetComponent<Animation>().Play("RedHit");
                        yellowapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[3];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Yellow version of the EnemySpider branch.
                if (hit.gameObject.tag == "EnemySpider" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();

                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        yellowapple.GetComponent<Animation>().Play("RedHit");
                        yellowapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[3];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Yellow version of the bullet1 branch; it destroys the projectile as the red one
                // does.
                if (hit.gameObject.tag == "bullet1" && canHit)
                {
                    NoHit();
                    Destroy(hit.gameObject);
                    controllerScript.OnDeath();

                    if (hitCount < 3)
                    {
                        GetComponent<AudioSource>().PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[2];
                        yellowapple.GetComponent<Animation>()["RedHit"].wrapMode = WrapMode.Once;
                        yellowapple.GetComponent<Animation>().Play("RedHit");
                        yellowapple.GetComponent<Animation>()["RedHit"].speed = 1f / Time.timeScale;
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(false);
                        Invoke("CanHit", 3f);

                        if (pauseButton != null)
                            pauseButton.SetActive(false);

                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1f;
                        yield return new WaitForSeconds(2);
                        if (pauseButton != null)
                            pauseButton.SetActive(true);
                        appleColor2.GetComponent<Renderer>().material.color = colors[3];
                        foreach (GameObject obj in enemyTriggers)
                            if (obj != null)
                                obj.SetActive(true);
                        // Ends the yellow reaction the same way the red one ends, with layers 9
                        // and 10 colliding again.
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
            }
        }
    }
}
