/*
 * Shows tutorial panels when the player touches a seed, a pause platform or a key, slowing game
 * time to nearly zero while each is up. Awake hides all three panels first; canSeed and canHit let
 * the seed and platform panels appear once, and canDisplay, cleared by CanDisplayTutorials, blocks
 * every panel.
 */
using UnityEngine;

[System.Serializable]
public class CollectFirstSeedUI : MonoBehaviour
{
    public GameObject goldenSeedUI;

    public bool canSeed = true;
    public GameObject pausePlatform;

    public GameObject pauseUI;

    public bool canHit = true;

    public GameObject keyUI;

    public bool canDisplay = true;

    // Use this for initialization
    public virtual void Awake()
    {
        goldenSeedUI.SetActive(false);

        pauseUI.SetActive(false);

        keyUI.SetActive(false);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "seed" && canSeed && canDisplay)
        {
            // Game time runs at 0.0001 of real time, so one real second moves the game on by
            // 0.0001 seconds.
            Time.timeScale = 0.0001f;

            goldenSeedUI.SetActive(true);

            canSeed = false;
        }
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
       if (hit.gameObject == pausePlatform && canHit && canDisplay)
        {
            Time.timeScale = 0.0001f;

            pauseUI.SetActive(true);

            canHit = false;
        }

        // No flag is cleared here, so each contact with a Key object shows keyUI and slows time
        // again.
        if (hit.gameObject.tag == "Key" && canDisplay)
        {
            Time.timeScale = 0.0001f;

            keyUI.SetActive(true);
        }
    }

    public virtual void CanDisplayTutorials()
    {
        canDisplay = false;
    }

}
