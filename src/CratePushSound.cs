/*
 * Plays the crate's sound while the Parent-tagged object stays in the trigger and its
 * RedController reports movement, and stops it on exit.
 */
using UnityEngine;

[System.Serializable]
public class CratePushSound : MonoBehaviour
{
    private GameObject apple;

    public virtual void Awake()
   {
        apple = GameObject.FindWithTag("Parent");
    }
    
    public virtual void OnTriggerStay(Collider col)
    {
        var redController = ((RedController)apple.GetComponent(typeof(RedController)));

        // The isPlaying check keeps Play from restarting the clip on every physics step.
        if (col.CompareTag("Parent") && redController.IsMoving() && !this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Play();
    }

    public virtual void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Parent")) this.GetComponent<AudioSource>().Stop();
    }
}
