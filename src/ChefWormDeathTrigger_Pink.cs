using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChefWormDeathTrigger_Pink : MonoBehaviour {

    //This Script handles the chefs worm death.

    //--------------------------------------------------
    //You want to change these values

    public float jumpHeight;

    //--------------------------------------------------
    //Don't change anything below

    public object controller;
    public Transform wormStarParticles;
    public GameObject chefWorm;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    private bool dying;

    public ChefWormDeathTrigger_Pink (){
        jumpHeight = 5f;
    }

    /// <summary>
    /// A coroutine so the worm can die after a one-second pause.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider col){
        //Get the playerController from the collider in order to access its superjump.
        PinkController controller = (PinkController)col.GetComponent(typeof(PinkController));
        
        //dying keeps a re-entry during the wait below from running the death again.
        if(col.CompareTag("Parent") && !dying){
            dying = true;
            if(controller != null){
                //Disable the Chefs sound
                ((AudioSource)chefWorm.GetComponent(typeof(AudioSource))).enabled = false;

                //Play worm hit sound effect
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));

                //Give the player a "highjump"
                controller.SuperJump(jumpHeight);
            }

            //Play the worm death animation
            chefWorm.GetComponent<Animation>().Play("chef_die");

            //Disable the EnemyDestroyPlayer script while its dying (prevent player getting killed by its AoE causing soft locks)
            ((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;

            //Wait till the animation is done.
            yield return new WaitForSeconds(1f);

            //Play the poppen sound effect from the enemies
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));

            //Spawn the star particles from the prefab in the wormStarParticle variable and place it on the chef worm.
            Transform pop = Transform.Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            
            //Destroy the blue chef worm on the ground.
            Object.Destroy(chefWorm);

            //Enable the EnemyDestroy script again.
            ((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = true;
        }
    }
}
