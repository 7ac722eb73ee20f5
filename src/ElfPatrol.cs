/*
 * Drives an elf enemy that chases the player object tagged Parent and spits acid at it. Each
 * Update returns the animation to the looping walk once a spit has finished. When a raycast toward
 * the player hits anything, Update sets a horizontal chase velocity within viewDist, turns to face
 * the player and starts DelayedShot. DelayedShot, after two seconds, plays the spit, launches an
 * acid projectile forward and plays its sound. FixedUpdate pins the elf to the z = 0 plane.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ElfPatrol : MonoBehaviour
{
    public float speed = 5;
    public float rotateSpeed = 500;
    Quaternion enemyRotate;
    public float viewDist = 200f;
    GameObject player;
    float damp = 5;
    public Transform acid;
    public float projectileSpeed = 3000;
    public GameObject firePoint;
    public GameObject elf;

    public AudioClip acidSound;

    public void Awake()
    {
        player = GameObject.FindWithTag("Parent");
        // AcidSpit plays once, so IsPlaying turns false when it ends and Update can cross-fade
        // back to the looping ElfMove.
        elf.GetComponent<Animation>()["AcidSpit"].wrapMode = WrapMode.Once;
        elf.GetComponent<Animation>()["ElfMove"].wrapMode = WrapMode.Loop;
        elf.GetComponent<Animation>().Play("ElfMove");
    }



    public void Update()
    {
        // Back to the walk once a spit has played.
        if (!elf.GetComponent<Animation>().IsPlaying("AcidSpit"))
            elf.GetComponent<Animation>().CrossFade("ElfMove");
        if (player)
        {
            RaycastHit hit = new RaycastHit();
            Vector3 viewDir = player.transform.position - transform.position;
            if (Physics.Raycast(transform.position, viewDir, out hit))
            {
                Vector3 enemyPlayerVec = player.transform.position - transform.position;
                // Zeroing y keeps the chase and the facing level, so height differences neither
                // count toward viewDist nor tilt the elf.
                enemyPlayerVec.y = 0;
                if (enemyPlayerVec.magnitude < viewDist)
                {
                    Vector3 vel = GetComponent<Rigidbody>().velocity;
                    vel = enemyPlayerVec.normalized * speed;
                    GetComponent<Rigidbody>().velocity = vel;
                }

                float angle = Vector3.Angle(enemyPlayerVec, transform.forward);      //find delta angle between Goblin and the player
                // Turns at most rotateSpeed degrees per second, about 8 per frame at 60 frames per
                // second with the default 500; within 2 degrees it stops turning.
                if (angle > 2)
                {
                    enemyRotate = Quaternion.FromToRotation(Vector3.forward, enemyPlayerVec);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
                }
                StartCoroutine("DelayedShot", 2f);
            }
        }
    }
    public IEnumerator DelayedShot(float delay)
    {
        yield return new WaitForSeconds(2f);
        elf.GetComponent<Animation>().Play("AcidSpit");
        StopCoroutine("DelayedShot");
        Transform projectile = Instantiate(acid, firePoint.transform.position, acid.rotation);
        // The force goes along the elf's facing, not straight at the player, so the aim depends on
        // the turning in Update.
        projectile.GetComponent<Rigidbody>().AddForce(transform.forward * projectileSpeed);
        AudioSource.PlayClipAtPoint(acidSound, Camera.main.transform.position + new Vector3(0, 0, 5));
    }



    public void FixedUpdate()
    {
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
    }
}
