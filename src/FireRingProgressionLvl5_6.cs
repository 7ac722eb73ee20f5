/*
 * Counts trigger hits on "firePoint" objects, hiding each one and playing a chime. After six it
 * runs a coroutine that nearly freezes time, switches to the second camera and reveals the "Key"
 * object with its spin animation sped up to compensate. The coroutine then restores normal time
 * and the first camera.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class FireRingProgressionLvl5_6 : MonoBehaviour
{
    public int fireCount;
    public Camera camera1;
    public Camera camera2;
    private GameObject keyParent;
    public GameObject key;
    public AudioClip ding;
    public AudioClip keyDing;
    public bool canSpawn;

    public FireRingProgressionLvl5_6()
    {
        canSpawn = true;
    }

    public virtual void Awake()
    {
        // FindWithTag finds only active objects, so the "Key" object must start active; it stays
        // hidden here until the sixth fire point.
        keyParent = GameObject.FindWithTag("Key");
        keyParent.SetActive(false);
        camera1.enabled = true;
        camera2.enabled = false;
    }

    public virtual void Update()
    {
        // canSpawn is cleared as SpawnKey starts, so the frames of the frozen window start no
        // other one.
        if (fireCount == 6 && canSpawn)
        {
            canSpawn = false;
            StartCoroutine(SpawnKey());
        }
    }

    public virtual System.Collections.IEnumerator SpawnKey()
    {
        Time.timeScale = 0.0001f;
        camera1.enabled = false;
        camera2.enabled = true;
        // WaitForSeconds counts scaled time: 0.5 × 0.0001 = 0.00005 scaled seconds, which at this
        // time scale lasts 0.5 real seconds.
        yield return new WaitForSeconds(0.5f * Time.timeScale);
        keyParent.SetActive(true);
        // A speed of 1 / 0.0001 = 10000 makes KeySpin play at its normal real-time rate while time
        // is slowed.
        key.GetComponent<Animation>()["KeySpin"].speed = 1f / Time.timeScale;
        yield return new WaitForSeconds(2f * Time.timeScale);
        Time.timeScale = 1f;
        key.GetComponent<Animation>()["KeySpin"].speed = 1f;
        camera1.enabled = true;
        camera2.enabled = false;
        canSpawn = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "firePoint")
        {
            other.gameObject.SetActive(false);
            fireCount++;
            // Fire points one through five play ding; the sixth and any later one play keyDing.
            if (fireCount <= 5)
                GetComponent<AudioSource>().PlayOneShot(ding);
            if (fireCount > 5)
                GetComponent<AudioSource>().PlayOneShot(keyDing);
        }
    }

    public virtual void Main()
    {
    }
}
