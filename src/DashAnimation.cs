/*
 * Animates the Player-tagged object from the DashController_Lightning on this object: Moving while
 * its movement reports moving, otherwise a cross-fade to RedIdle. Awake looks up both objects,
 * which Update needs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DashAnimation : MonoBehaviour
{
    public float walkAnimationSpeedModifier = 1.5f;

    private GameObject apple;

    public DashController_Lightning controller;
    
    
    public virtual void Awake()
    {
        apple = GameObject.FindWithTag("Player");

        // Loop makes every clip on this Animation repeat unless a state sets its own wrap mode.
        apple.GetComponent<Animation>().wrapMode = WrapMode.Loop;

        var movingState = apple.GetComponent<Animation>()["Moving"];

        // Applied once: a Moving speed of 1 becomes 1.5 with the default modifier.
        movingState.speed *= walkAnimationSpeedModifier;

        controller = ((DashController_Lightning)this.GetComponent(typeof(DashController_Lightning)));
    }
    
    public virtual void Update()
    {
        if (this.enabled)
        {
            // A new SpeedUp coroutine starts on every moving frame, so several can overlap.
            if (controller.movement.isMoving) StartCoroutine(SpeedUp());

            else apple.GetComponent<Animation>().CrossFade("RedIdle",0.5f);
        }

    }
    
    /// <summary>
    /// Sets the modifier to 0.5, then 1.0 half a second later, then back to 1.5.
    /// </summary>
    public virtual IEnumerator SpeedUp()
   {
        apple.GetComponent<Animation>().CrossFade("Moving");
        
        walkAnimationSpeedModifier = 0.5f;
        
        yield return new WaitForSeconds(0.5f);
       
        walkAnimationSpeedModifier = 1.0f;
        
        yield return new WaitForSeconds(0.5f);
        
        walkAnimationSpeedModifier = 1.5f;
    }
}
