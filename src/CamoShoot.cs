/*
 * Fires missiles toward the point under a touch in the upper half of the screen, but only after
 * the camo flag has been set by touching a Powerup. Firing is gated by canShoot, which Awake
 * clears and which is reopened either by the five-second countdown or by ProjectileReset three
 * seconds after a shot, while projectileCount forces it closed as long as a shot's reset is
 * pending. missilesLeft counts shots fired and drives the label text, and once it reaches five
 * neither path reopens firing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamoShoot : MonoBehaviour {

    public Transform character;
    public Transform missilePrefab;
    public GameObject firePoint;
    public AudioClip weaponSound;

    public Camera camera1;
    public Camera camera2;

    private int projectileCount;
    private int maxProjectile = 1;
    public bool canShoot;

	public int missilesLeft;
	public bool camo;

    public float countdown;
    public bool canCount;

    public GameObject missileLabel;
    public UILabel missileLabelVar;


    public virtual void Awake(){
        // Firing starts closed; only StartCountdown or ProjectileReset sets canShoot to true.
        canShoot = false;
        camera1.enabled = true;
        camera2.enabled = false;
        // Passing false turns collisions back on between these layer pairs, undoing any earlier
        // ignore set for them.
        Physics.IgnoreLayerCollision(0, 11, false);
        Physics.IgnoreLayerCollision(0, 9, false);
        Physics.IgnoreLayerCollision(0, 10, false);
        Physics.IgnoreLayerCollision(9, 11, false);
        Physics.IgnoreLayerCollision(9, 10, false);
    }

    public virtual void Start(){
        // Update writes to missileLabelVar whenever missilesLeft is between one and five, so
        // missileLabel must carry a UILabel.
        missileLabelVar = (UILabel) missileLabel.GetComponent(typeof(UILabel));
    }

    /// <summary>
    /// Called every frame from Update, so while canCount is true countdown grows by each frame's
    /// length.
    /// </summary>
    public virtual void StartCountdown(){
        if(canCount){
            countdown += Time.deltaTime;
        }
        // This check does not depend on canCount, and countdown is never reset, so once five
        // seconds have accumulated it reopens canShoot on every frame while missilesLeft is below
        // five.
        if(countdown >= 5 && missilesLeft < 5){
            canCount = false;
            canShoot = true;
        }
    }

    public virtual void Update(){

        // Maps missilesLeft to text in reverse: 1 shows "4 / 5" and 5 shows "0 / 5", while 0 or
        // any value above five leaves the text as it was.
        if(missilesLeft == 5){
            missileLabelVar.text = "0 / 5";
        }else if(missilesLeft == 4){
            missileLabelVar.text = "1 / 5";
        }else if(missilesLeft == 3){
            missileLabelVar.text = "2 / 5";
        }else if(missilesLeft == 2){
            missileLabelVar.text = "3 / 5";
        }else if(missilesLeft == 1){
            missileLabelVar.text = "4 / 5";
        }

        StartCountdown();

        // Runs after StartCountdown and so overrides it: a shot fired at 6 s keeps canShoot false
        // on every frame until ProjectileReset zeroes projectileCount at 9 s.
        if(projectileCount >= maxProjectile){
            canShoot = false;
        }

        if(camo){
            if(camera1.enabled == true && Input.touchCount > 0){
                foreach (Touch touch in Input.touches){
                    if(touch.position.y > Screen.height / 2){
                        if(canShoot){
                            Ray ray = Camera.main.ScreenPointToRay(touch.position);
                            RaycastHit hit = new RaycastHit();
                            // A ray that hits nothing fires nothing and uses up no missile.
                            if (Physics.Raycast(ray, out hit)) {
                                Transform missile = Instantiate(missilePrefab,firePoint.transform.position, missilePrefab.transform.rotation);
                                missile.transform.LookAt(hit.point);
                                // Velocity is set directly, so the missile moves at 20 units per
                                // second toward the hit point whatever its mass.
                                missile.GetComponent<Rigidbody>().velocity = missile.transform.forward*20;
                                GetComponent<AudioSource>().PlayOneShot(weaponSound);
                                projectileCount ++;
                                missilesLeft ++;
                                StartCoroutine(ProjectileReset());
                                // Clearing canShoot here stops later touches in the same loop from
                                // firing, so a single frame fires at most one missile.
                                canShoot = false;
                            }
                        }
                    }
                }
            }

            // Same firing path as above, still casting from Camera.main, used while camera2 is the
            // enabled camera.
            if(camera2.enabled == true && Input.touchCount > 0){
            foreach (Touch touch in Input.touches){
                if(touch.position.y > Screen.height / 2){
                    if(canShoot){
                        Ray ray = Camera.main.ScreenPointToRay(touch.position);
                        RaycastHit hit = new RaycastHit();
                            if (Physics.Raycast(ray, out hit)) {
                                Transform missile = Instantiate(missilePrefab,firePoint.transform.position, missilePrefab.transform.rotation);
                                missile.transform.LookAt(hit.point);
                                missile.GetComponent<Rigidbody>().velocity = missile.transform.forward*20;
                                GetComponent<AudioSource>().PlayOneShot(weaponSound);
                                projectileCount ++;
                                missilesLeft ++;
                                StartCoroutine(ProjectileReset());
                                canShoot = false;
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Three seconds after a shot, clears projectileCount and reopens firing unless five missiles
    /// have been fired.
    /// </summary>
    public virtual IEnumerator ProjectileReset(){ 
        yield return new WaitForSeconds(3);
        projectileCount = 0;

        if(missilesLeft < 5){
            canShoot = true;
        }else if(missilesLeft >= 5){
            canShoot = false;
        }
    }

    public virtual void OnControllerColliderHit (ControllerColliderHit hit) {
        // Touching a Powerup sets camo, which enables touch firing in Update, and turns collisions
        // between layers 0 and 11 and between layers 9 and 11 back on.
        if(hit.gameObject.tag == "Powerup"){
            Physics.IgnoreLayerCollision(0, 11, false);
            Physics.IgnoreLayerCollision(9, 11, false);
            camo = true;
   		}
    }   
}
