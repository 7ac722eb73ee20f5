/*
 * Removes the ball lifeTime seconds after it spawns, or at once after sending OnDeath to a
 * collider tagged Parent that it enters.
 */
using UnityEngine;

[System.Serializable]
public class Canonball : MonoBehaviour {

    public float lifeTime = 3f;

    public virtual void Awake(){
        Destroy(gameObject, lifeTime);
    }

    public virtual void OnTriggerEnter(Collider other){
        if(other.CompareTag("Parent")){
            other.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }
}
