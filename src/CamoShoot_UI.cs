/*
 * Fires missiles at the point under a mouse click, taking one of two paths depending on which
 * camera is enabled. With camera1 enabled, a shot needs canShoot, increments projectileCount and
 * missilesLeft, and starts ProjectileReset. With camera2 enabled, every click fires with no limit
 * and no counting. Controller hits also reopen firing after a delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamoShoot_UI : MonoBehaviour {
    public Transform character;
    public Transform missilePrefab;
    public GameObject firePoint;
    public AudioClip weaponSound;

    public Camera camera1;
    public Camera camera2;

    private int projectileCount;
    private int maxProjectile = 1;
    private bool canShoot = true;

    public int missilesLeft;

    public virtual void Awake(){
        camera1.enabled = true;
        camera2.enabled = false;
        missilesLeft = 0;
    }

    public virtual void Update(){

        // Closes firing after a single shot; only ProjectileReset or a controller hit sets
        // canShoot true again.
        if(projectileCount >= maxProjectile){
            canShoot = false;
        }

        if (camera1.enabled == true && canShoot && Input.GetMouseButtonDown(0)) {
             
             Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
             RaycastHit hit = new RaycastHit();
             // The ray is cast from Camera.main rather than camera1, and a miss fires nothing.
             if (Physics.Raycast(ray, out hit)) {
                Debug.DrawLine(character.position, hit.point);
                Transform missile = Instantiate(missilePrefab,firePoint.transform.position, missilePrefab.transform.rotation);
                missile.transform.LookAt(hit.point);
                missile.GetComponent<Rigidbody>().velocity = missile.transform.forward*20;
                GetComponent<AudioSource>().PlayOneShot(weaponSound);
                projectileCount ++;
                missilesLeft ++;
                StartCoroutine(ProjectileReset());
            }
        }

        if (camera2.enabled == true && Input.GetMouseButtonDown(0)) {
             // No canShoot check and no counters on this path, so every click whose ray hits a
             // collider fires.
             Ray ray = camera2.ScreenPointToRay(Input.mousePosition);
             RaycastHit hit = new RaycastHit();
             if (Physics.Raycast(ray, out hit)) {
                Debug.DrawLine(character.position, hit.point);
                Transform missile = Instantiate(missilePrefab,firePoint.transform.position, missilePrefab.transform.rotation);
                missile.transform.LookAt(hit.point);
                missile.GetComponent<Rigidbody>().velocity = missile.transform.forward*20;
                GetComponent<AudioSource>().PlayOneShot(weaponSound);
            }
        }
    }
    
    public virtual IEnumerator ProjectileReset(){ 
        yield return new WaitForSeconds(3);
        projectileCount = 0;
        // At five missiles canShoot is left as Update set it, false, so firing stays closed.
        if(missilesLeft < 5){
            canShoot = true;
        }
    }

    /// <summary>
    /// Runs as a coroutine on every controller hit, so any contact sets canShoot back to true after
    /// the wait, power-up or not, while fewer than five missiles are used.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit (ControllerColliderHit hit) {
        if(hit.gameObject.tag == "Powerup"){
            canShoot = false;
        }
        // WaitForSeconds runs on scaled time, so dividing by timeScale keeps the wait near two
        // real seconds: at timeScale 0.5 it waits 4 scaled seconds, and at 0 the wait never ends.
        yield return new WaitForSeconds(2 / Time.timeScale);
        if(missilesLeft < 5){
            canShoot = true;
        }
   }    
}
