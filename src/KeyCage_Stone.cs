/*
 * Handles this controller's contact with the key, the cage collider and the finish, in a red
 * branch and a stone branch picked by public flags. Awake finds the tagged parent, cage, apple and
 * key ring and starts the key spinning. A key pickup plays both sounds on this object's own
 * AudioSource, stops StoneController and RedStoneAnimation for about two seconds and places the
 * key over the character. The cage only opens after a pickup, and opening it clears keyCollected.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
 public class KeyCage_Stone : MonoBehaviour
{
    GameObject cage;
    bool keyCollected;
    CharacterController controller;
    GameObject redapple;
    GameObject stoneapple;

    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;

    public bool red = true, stone;

    public AudioClip keySound,
                    bashka,
                    stoneBashka,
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

        // Only Player's KeyCollect is set to play once; Player2's clip keeps whatever wrap mode it
        // already has.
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

                // Both clips go through the same AudioSource with PlayOneShot, so they overlap
                // instead of one cutting off the other.
                GetComponent<AudioSource>().PlayOneShot(keySound);

                GetComponent<AudioSource>().PlayOneShot(bashka);

                transform.LookAt(cam);
                ((StoneController)GetComponent(typeof(StoneController))).enabled = false;
                ((RedStoneAnimation)GetComponent(typeof(RedStoneAnimation))).enabled = false;
                redapple.GetComponent<Animation>().Play("KeyCollect");
                hit.gameObject.transform.parent = appleParent.transform;

                // The key gets a world position 3 units above the apple after reparenting; an
                // apple at (0,2,6) gives (0,5,6).
                hit.gameObject.transform.position = redapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                // The total pause here is 0.01 s plus 2 s, so the two scripts come back roughly
                // 2.01 s after the key hit.
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                yield return new WaitForSeconds(2);
                ((StoneController)GetComponent(typeof(StoneController))).enabled = true;
                ((RedStoneAnimation)GetComponent(typeof(RedStoneAnimation))).enabled = true;
                // Deactivating the key only after the pause keeps it shown above the apple through
                // the pose.
                hit.gameObject.SetActive(false);
            }
             
            if (hit.gameObject.tag == "cageCollider" && keyCollected == true)
            {
                // Collision with the cage collider is off for 0.25 s while the cage is
                // deactivated; after that the pair collide again.
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>());
                appleParent.GetComponent<AudioSource>().PlayOneShot(cageOpen);
                cage.SetActive(false);

                yield return new WaitForSeconds(0.25f);
                Physics.IgnoreCollision(hit.collider, GetComponent<Collider>(), false);

                // Clearing the flag means a second cage contact does nothing until another key is
                // picked up.
                keyCollected = false;

                appleParent.GetComponent<AudioSource>().PlayOneShot(greenWoohoo);
            } 

     


            if (hit.gameObject.tag == "Finish")
                ((EnemyDestroyPlayer_Stone)GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = false;


        }



           if (stone == true)
           {

                // Once the ring has been deactivated this lookup returns null, because FindWithTag
                // finds only active objects; the null check below then skips it.
                keyRing = GameObject.FindWithTag("keyRing");

                // Player2 is fetched on each hit, so the stone character need not exist when Awake
                // runs.
                stoneapple = GameObject.FindWithTag("Player2");
                if (hit.gameObject.tag == "Key")  
                {
                    if(keyRing != null) 
                        keyRing.SetActive(false);

                    keyCollected = true;

                GetComponent<AudioSource>().PlayOneShot(keySound);

                GetComponent<AudioSource>().PlayOneShot(stoneBashka);

                transform.LookAt(cam);
                ((StoneController)GetComponent(typeof(StoneController))).enabled = false;
                ((RedStoneAnimation)GetComponent(typeof(RedStoneAnimation))).enabled = false;
                stoneapple.GetComponent<Animation>().Play("KeyCollect");
                hit.gameObject.transform.parent = appleParent.transform;

                hit.gameObject.transform.position = stoneapple.transform.position + new Vector3(0, 3, 0);
                animatedKey.GetComponent<Animation>().Rewind("KeySpin");
                yield return new WaitForSeconds(0.01f);
                animatedKey.GetComponent<Animation>().Stop("KeySpin");
                yield return new WaitForSeconds(2);
                ((StoneController)GetComponent(typeof(StoneController))).enabled = true;
                ((RedStoneAnimation)GetComponent(typeof(RedStoneAnimation))).enabled = true;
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
        

                // A Finish hit turns off EnemyDestroyPlayer_Stone on this object, the same as in
                // the red branch.
                if (hit.gameObject.tag == "Finish")
                    ((EnemyDestroyPlayer_Stone)GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = false;
            

            }
            

        }
			

}
