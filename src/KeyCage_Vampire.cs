/*
 * Runs the key pickup, cage unlock and finish handling for a red or vampire character, selected by
 * two inspector flags. Awake caches tagged scene objects and sets the key spinning, and everything
 * else happens in the hit handler. Both branches hide the key ring, set keyCollected, freeze
 * VampireController and RedVampireAnimation for about two seconds and hold the key above the
 * character. The vampire branch loops BloodCollect during the pause instead of playing KeyCollect.
 * A cage hit opens the cage only while keyCollected is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
 public class KeyCage_Vampire : MonoBehaviour
{
    GameObject cage;
    bool keyCollected;
    CharacterController controller;
    GameObject redapple;
    /// <summary>
    /// Filled from the Player2 tag inside the vampire branch, not in Awake.
    /// </summary>
    GameObject vampireapple;

    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;

    /// <summary>
    /// red is true by default and vampire false; the branches are independent if statements, so
    /// both may run for one hit.
    /// </summary>
    public bool red = true, vampire;

    public AudioClip keySound,
                    bashka,
                    vampireCollect,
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

        // Only Player's KeyCollect gets WrapMode.Once; the vampire branch sets its own clip's wrap
        // mode when the key is picked up.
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
                // Plays keySound at the main camera plus 10 on world z; with the camera at
                // (3,4,-10) the clip sounds at (3,4,0).
                AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0 , 10));
                GetComponent<AudioSource>().PlayOneShot(bashka);

                transform.LookAt(cam);
                ((VampireController)GetComponent(typeof(VampireController))).enabled = false;
                ((RedVampireAnimation)GetComponent(typeof(RedVampireAnimation))).enabled = false;
                redapple.GetComponent<Animation>().Play("KeyCollect");
                hit.gameObject.transform.parent = appleParent.transform;

                // The key, now a child of appleParent, is placed 3 units straight up from the red
                // apple in world space.
                hit.gameObject.transform.position = redapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                // 0.01 s after Rewind the spin is stopped on its first frame, and the 2 s wait
                // that follows holds the pose.
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                yield return new WaitForSeconds(2);
                ((VampireController)GetComponent(typeof(VampireController))).enabled = true;
                ((RedVampireAnimation)GetComponent(typeof(RedVampireAnimation))).enabled = true;
                hit.gameObject.SetActive(false);
            }
             
            if (hit.gameObject.tag == "cageCollider" && keyCollected == true)
            {
                // Collision with the cage collider is suspended for 0.25 s while the cage is
                // deactivated, then turned back on.
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
                appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
                cage.SetActive(false);

                yield return new WaitForSeconds(0.25f);
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);

                // Resetting the flag makes the next cage contact require a new key.
                keyCollected = false;

                appleParent.GetComponent<AudioSource>().PlayOneShot(greenWoohoo);
            } 

     


            if (hit.gameObject.tag == "Finish")
                ((EnemyDestroyPlayer_Vampire)GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;

        }



        if (vampire == true)
        {
                vampireapple = GameObject.FindWithTag("Player2");
                if (hit.gameObject.tag == "Key")  
                {
                    if(keyRing != null) 
                        keyRing.SetActive(false);

                    keyCollected = true;
                AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0 , 10));
                GetComponent<AudioSource>().PlayOneShot(vampireCollect);

                transform.LookAt(cam);

                // BloodCollect loops for as long as the pause lasts; after the pause its wrap mode
                // becomes Once so it is no longer set to repeat.
                vampireapple.GetComponent<Animation>()["BloodCollect"].wrapMode = WrapMode.Loop;
                vampireapple.GetComponent<Animation>().Play("BloodCollect");

                ((VampireController)GetComponent(typeof(VampireController))).enabled = false;
                ((RedVampireAnimation)GetComponent(typeof(RedVampireAnimation))).enabled = false;
                hit.gameObject.transform.parent = appleParent.transform;

                hit.gameObject.transform.position = vampireapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                // 1.99 s plus the earlier 0.01 s gives a pause of 2.0 s, about 0.01 s shorter than
                // in the red branch.
                yield return new WaitForSeconds(1.99f);
                vampireapple.GetComponent<Animation>()["BloodCollect"].wrapMode = WrapMode.Once;


                ((VampireController)GetComponent(typeof(VampireController))).enabled = true;
                ((RedVampireAnimation)GetComponent(typeof(RedVampireAnimation))).enabled = true;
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
        

                // Disables EnemyDestroyPlayer_Vampire on this object when the vampire reaches a
                // Finish-tagged object.
                if (hit.gameObject.tag == "Finish")
                    ((EnemyDestroyPlayer_Vampire)GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
            

        }
            

        }

        






}
