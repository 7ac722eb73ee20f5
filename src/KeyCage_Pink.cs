/*
 * Drives the key pickup, cage opening and finish handling for this character controller, and the
 * red and pink flags choose which character's animation and voice clip are used. Awake caches the
 * tagged parent, cage, red apple and key ring, and starts the key's spin. On a key hit the handler
 * freezes PinkController and RedPinkAnimation, lifts the key above the character, waits about two
 * seconds and restores them. keyCollected links the key hit to a later cage hit, which hides the
 * cage and resets the flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
 public class KeyCage_Pink : MonoBehaviour
{
    GameObject cage;
    /// <summary>
    /// Gate for the cage branch: true from a key hit until the next cage opening.
    /// </summary>
    bool keyCollected;
    CharacterController controller;
    GameObject redapple;
    GameObject pinkapple;

    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;

    /// <summary>
    /// red defaults to true and pink to false, so the red branch runs unless the inspector changes
    /// them.
    /// </summary>
    public bool red = true, pink;

    public AudioClip keySound,
                    bashka,
                    pinkLaugh,
                    cageOpen,
                    greenWoohoo;


    GameObject keyRing;

    public virtual void Awake()
    {
        appleParent = GameObject.FindWithTag("Parent");
        animatedKey.GetComponent<Animation>().Play("KeySpin");
        controller = (CharacterController)GetComponent(typeof(CharacterController));

        cage = GameObject.FindWithTag("Cage");
        redapple = GameObject.FindWithTag("Player");

        // Sets the Player's KeyCollect clip to play once so the pickup pose does not repeat.
        redapple.GetComponent<Animation>()["KeyCollect"].wrapMode = WrapMode.Once;


        keyRing = GameObject.FindWithTag("keyRing");


    }

    public virtual IEnumerator OnControllerColliderHit (ControllerColliderHit hit)
    {
        if (red == true)
            {
            if (hit.gameObject.tag == "Key" )  
                {
                    if(keyRing != null) 
                        keyRing.SetActive(false);

                keyCollected = true;

                // The clip plays at the main camera's position plus 10 on the world z axis,
                // wherever the key is.
                AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0 , 10));

                GetComponent<AudioSource>().PlayOneShot(bashka);

                transform.LookAt(cam);
                ((PinkController)GetComponent(typeof(PinkController))).enabled = false;
                ((RedPinkAnimation)GetComponent(typeof(RedPinkAnimation))).enabled = false;
                redapple.GetComponent<Animation>().Play("KeyCollect");
                // After reparenting under appleParent, the key gets a world position 3 units above
                // the red apple; an apple at (2,1,0) puts it at (2,4,0).
                hit.gameObject.transform.parent = appleParent.transform;

                hit.gameObject.transform.position = redapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                // The 0.01 s pause between Rewind and Stop leaves the spin halted on its first
                // frame; the next 2 s hold the pickup pose before the scripts are re-enabled.
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                yield return new WaitForSeconds(2);
                ((PinkController)GetComponent(typeof(PinkController))).enabled = true;
                ((RedPinkAnimation)GetComponent(typeof(RedPinkAnimation))).enabled = true;
                hit.gameObject.SetActive(false);
            }
             
            if (hit.gameObject.tag == "cageCollider" && keyCollected == true)
            {
                // The cage collider is ignored for 0.25 s so this controller passes through it
                // while the cage is hidden; the pair then collide again.
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
                appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
                cage.SetActive(false);

                yield return new WaitForSeconds(0.25f);
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);

                keyCollected = false;

                appleParent.GetComponent<AudioSource>().PlayOneShot(greenWoohoo);
            } 

     


            // A Finish hit disables EnemyDestroyPlayer_Pink on this object, and nothing here turns
            // it back on.
            if (hit.gameObject.tag == "Finish")
                ((EnemyDestroyPlayer_Pink)GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;

        }



        if (pink == true)
        {
                // Player2 is searched for on every hit while pink is set, so a pickup finds it
                // even if it appeared after Awake.
                pinkapple = GameObject.FindWithTag("Player2");
                if (hit.gameObject.tag == "Key")  
                {
                    if(keyRing != null) 
                        keyRing.SetActive(false);

                    keyCollected = true;

                AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0 , 10));

                // The pink branch differs from the red one only in this voice clip and in
                // animating Player2 instead of Player.
                GetComponent<AudioSource>().PlayOneShot(pinkLaugh);

                transform.LookAt(cam);
                ((PinkController)GetComponent(typeof(PinkController))).enabled = false;
                ((RedPinkAnimation)GetComponent(typeof(RedPinkAnimation))).enabled = false;
                pinkapple.GetComponent<Animation>().Play("KeyCollect");
                hit.gameObject.transform.parent = appleParent.transform;

                hit.gameObject.transform.position = pinkapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                yield return new WaitForSeconds(2);
                ((PinkController)GetComponent(typeof(PinkController))).enabled = true;
                ((RedPinkAnimation)GetComponent(typeof(RedPinkAnimation))).enabled = true;
                hit.gameObject.SetActive(false);
            }

                if (hit.gameObject.tag == "cageCollider" && keyCollected == true)
                {
                    Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
                appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
                cage.SetActive(false);

                    yield return new WaitForSeconds(0.25f);
                    Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);

                    keyCollected = false;

                appleParent.GetComponent<AudioSource>().PlayOneShot(greenWoohoo);
            } 
        

                if (hit.gameObject.tag == "Finish")
                    ((EnemyDestroyPlayer_Pink)GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;
            

            }
            

        }


}
