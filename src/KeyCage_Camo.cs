/*
 * Runs the key-and-cage sequence for this character controller, and the two public flags choose
 * whether the red or the camo character's branch runs. Awake finds the shared scene objects by tag
 * and starts the floating key spinning. A key hit sets keyCollected, freezes the movement and
 * animation scripts, shows the key above the character and hands control back about two seconds
 * later. A cage hit opens the cage only while keyCollected is set, then clears it. A Finish hit
 * switches off the enemy-kill script.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
 public class KeyCage_Camo : MonoBehaviour
{
    GameObject cage;
    /// <summary>
    /// Set by a key hit and cleared after a cage opens, so every cage needs its own key pickup; a
    /// cage hit without it does nothing.
    /// </summary>
    bool keyCollected;
    CharacterController controller;
    GameObject redapple;
    GameObject camoapple;

    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;

    /// <summary>
    /// The two flags are tested separately, so with both true the red branch, waits included,
    /// finishes before the camo branch runs.
    /// </summary>
    public bool red = true, camo;

    public AudioClip keySound,
                    bashka,
                    camoBashka,
                    cageOpen,
                    greenWoohoo;


    GameObject keyRing;

    public virtual void Awake()
    {
        // appleParent receives the collected key as a child and supplies the AudioSource used for
        // the cage sounds.
        appleParent = GameObject.FindWithTag("Parent");
        animatedKey.GetComponent<Animation>().Play("KeySpin");

        controller = (CharacterController)GetComponent(typeof(CharacterController));

        cage = GameObject.FindWithTag("Cage");
        redapple = GameObject.FindWithTag("Player");

        redapple.GetComponent<Animation>()["KeyCollect"].wrapMode = WrapMode.Once;


        keyRing = GameObject.FindWithTag("keyRing");


    }

    // Update is called once per frame
    public virtual void Update ()
    {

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

                // The sound is placed 10 units along world z from the main camera, not along the
                // camera's view; a camera at (0,5,-10) places it at (0,5,0).
                AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0 , 10));
                GetComponent<AudioSource>().PlayOneShot(bashka);

                // Facing cam and disabling CamoController and RedCamoAnimation keep those scripts
                // from moving or re-animating the character during the pickup pose.
                transform.LookAt(cam);
                ((CamoController)GetComponent(typeof(CamoController))).enabled = false;
                ((RedCamoAnimation)GetComponent(typeof(RedCamoAnimation))).enabled = false;
                redapple.GetComponent<Animation>().Play("KeyCollect");
                hit.gameObject.transform.parent = appleParent.transform;

                // The key is reparented first, then given a world position 3 units above the
                // apple; an apple at (4,0,2) puts it at (4,3,2).
                hit.gameObject.transform.position = redapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                // Rewind, a 0.01 s wait and Stop leave the spin on its first frame; with the 2 s
                // wait after it, control returns about 2.01 s after the pickup.
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                yield return new WaitForSeconds(2);
                ((CamoController)GetComponent(typeof(CamoController))).enabled = true;
                ((RedCamoAnimation)GetComponent(typeof(RedCamoAnimation))).enabled = true;
                hit.gameObject.SetActive(false);
            }
             
            if (hit.gameObject.tag == "cageCollider" && keyCollected == true)
            {
                // Collision between this collider and the cage collider is switched off for 0.25 s
                // while the cage is hidden, then restored.
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
                appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
                cage.SetActive(false);

                yield return new WaitForSeconds(0.25f);
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);

                keyCollected = false;

                appleParent.GetComponent<AudioSource>().PlayOneShot(greenWoohoo);
            } 

     


            if (hit.gameObject.tag == "Finish")
                ((EnemyDestroyPlayer_Camo)GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = false;


        }



           if (camo == true)
           {
                // The second character is looked up by tag on each hit in this branch instead of
                // being cached in Awake.
                camoapple = GameObject.FindWithTag("Player2");
                if (hit.gameObject.tag == "Key")  
                {
                    if(keyRing != null) 
                        keyRing.SetActive(false);

                    keyCollected = true;

                    // Unlike the red branch, the key sound goes through appleParent's AudioSource
                    // rather than a one-off clip at a point.
                    appleParent.GetComponent<AudioSource>().PlayOneShot(keySound);
                    GetComponent<AudioSource>().PlayOneShot(camoBashka);

                    transform.LookAt(cam);
                    ((CamoController)GetComponent(typeof(CamoController))).enabled = false;
                    ((RedCamoAnimation)GetComponent(typeof(RedCamoAnimation))).enabled = false;
                    camoapple.GetComponent<Animation>().Play("KeyCollect");
                    hit.gameObject.transform.parent = appleParent.transform;

                    hit.gameObject.transform.position = camoapple.transform.position + new Vector3(0, 3, 0);
                    animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                    yield return new WaitForSeconds(0.01f);
                    animatedKey.GetComponent<Animation>().Stop("KeySpin");
                    yield return new WaitForSeconds(2);
                    ((CamoController)GetComponent(typeof(CamoController))).enabled = true;
                    ((RedCamoAnimation)GetComponent(typeof(RedCamoAnimation))).enabled = true;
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
                    ((EnemyDestroyPlayer_Camo)GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = false;
            

            }
            

        }


}
