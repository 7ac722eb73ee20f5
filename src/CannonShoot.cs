/*
 * Fires a cannonball once every two seconds, in each odd whole second of game time, by adding
 * force along this object's forward axis.
 */
using UnityEngine;

[System.Serializable]
public class CannonShoot : MonoBehaviour {
    public Transform cannonBall;
    public Transform firePoint;
    public float projectileSpeed = 1000;
    public AudioClip cannonBallSound;
    public int savedTime; 

    // Update is called once per frame
    public virtual void Update(){
        var seconds = (int) Time.time;
        var remainder = seconds % 2;
        if(remainder != 0){
            Shoot(seconds);
        }
    }

    public virtual void Shoot(System.Object seconds){
        // Boxed ints compare by value: at 3.2 s and at 3.9 s seconds is 3, so only the first frame
        // fires and stores 3 in savedTime.
        if(!System.Object.Equals(seconds, savedTime)){
            Transform projectile = Instantiate(cannonBall, firePoint.transform.position, transform.rotation);
            projectile.GetComponent<Rigidbody>().AddForce(transform.forward * projectileSpeed);
            GetComponent<AudioSource>().PlayOneShot(cannonBallSound);
            savedTime = (int) seconds;
        }
    }
}
