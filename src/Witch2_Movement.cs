/*
 * Drives a witch that flies laps around the pathpoint positions and, after every third lap, stops
 * to face the player, fires a force ball and then triggers one of three goo-ball patterns. Update
 * starts a fresh Battle coroutine each frame while battle is set, so movement runs once per frame
 * and only the attack spans frames through its waits. The flags canCount, canSpawnForceBall,
 * canGoo and lumbricusAudio are re-armed when point 1 becomes the target, so each lap fires each
 * event once.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Witch2_Movement : MonoBehaviour
{    
    public Transform[] pathpoint;
    /// <summary>
    /// Index of the point being flown to; it advances within 1 unit of that point and wraps to 0
    /// past the end while loop is true, back to the start point made in Awake.
    /// </summary>
    public int currentPathPoint;
    public float speed = 5;
    public bool loop = true;
    /// <summary>
    /// Maximum turn in degrees per second: at 500 with a 0.02 s frame the witch turns at most 10
    /// degrees that frame.
    /// </summary>
    public float rotateSpeed = 500;
    private Quaternion enemyRotate;
    public bool canCount = true;
    /// <summary>
    /// Counts laps each time the target becomes point 3; canCount stops a lap counting twice and is
    /// re-armed at point 1.
    /// </summary>
    public int pathCount;
    public AudioClip forceBallSound;
    public GameObject animatedWitch;
    public GameObject forceBall;
    public Transform forceBallSpawnPoint;
    public bool canPlaySound = true;
    private GameObject player;
    public bool attacking;
    public bool canSpawnForceBall = true;
    public float forceBallSpeed = 500;
    public GameObject gooBallMiddle;
    public GameObject gooBallRight;
    public GameObject gooBallLeft;
    /// <summary>
    /// Selects the goo pattern for the next attack, cycling 0, 1, 2, 0.
    /// </summary>
    public int gooCount;
    public bool canGoo = true;
    public bool canGetHit;
    public bool battle = true;
    public AudioClip witchAttack;
    public GameObject lumbricus;
    public bool lumbricusAudio = true;
    public AudioClip witchLaugh;
    public AudioClip plasmaSound;

    void Awake()
    {
        player = GameObject.FindWithTag("Parent");
        // Element 0 is overwritten with a point left where the witch was placed, so her loop
        // returns there and the assigned slot 0 is never used.
        pathpoint[0] = new GameObject("WitchStart").transform;
        pathpoint[0].position = transform.position;
    }

    void Start()
    {
        // The shot clip plays once, so its length, used as a wait in Battle, covers a single shot.
        animatedWitch.GetComponent<Animation>()["WitchWormFly"].wrapMode = WrapMode.Loop;
        animatedWitch.GetComponent<Animation>()["forceBallShoot"].wrapMode = WrapMode.Once;
        animatedWitch.GetComponent<Animation>()["WitchHit"].wrapMode = WrapMode.Once;
    }
                       
    void Update()
    {
        if (battle)
            StartCoroutine(Battle());

        if (canGetHit)
            StartCoroutine(CanGetHit());
    }

    IEnumerator Battle()
    {
        Vector3 targetPosition = Vector3.zero;
        Vector3 enemyVelocity = Vector3.zero;

        // While attacking with loop off, neither branch runs and velocity stays zero below, so the
        // witch hovers during the attack.
        if (currentPathPoint < pathpoint.Length && !attacking)
        {
            targetPosition = pathpoint[currentPathPoint].position;
            Vector3 moveDirection = targetPosition - transform.position;
            // Starting from the current velocity means a witch still turning keeps the velocity
            // she had instead of heading for the point.
            enemyVelocity = GetComponent<Rigidbody>().velocity;

            if (moveDirection.magnitude < 1)
                currentPathPoint++;

            float enemyAngle = Vector3.Angle(moveDirection, transform.forward);

            // More than 2 degrees off course only turns her; within 2 degrees she flies straight
            // at speed units per second.
            if (!(enemyAngle <= 2.0f))
            {
                enemyRotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
            }
            else
                enemyVelocity = moveDirection.normalized * speed;
        }
        else if (loop)
            currentPathPoint = 0;

        GetComponent<Rigidbody>().velocity = enemyVelocity;

        // After passing point 3 on three laps pathCount is 3 and that same call starts the attack.
        if (currentPathPoint == 3 && canCount)
        {
            pathCount++;
            canCount = false;
        }

        if (currentPathPoint == 1)
        {
            canCount = true;
            canSpawnForceBall = true;
            canGoo = true;
            lumbricusAudio = true;
        }

        if (pathCount >= 3)
        {
            transform.LookAt(player.transform);
            attacking = true;
            loop = false;
            // Later frames' Battle coroutines also reach this block; this flag lets only the first
            // spawn a ball and run the attack.
            if (canSpawnForceBall)
            {

                GameObject clone;
                clone = Instantiate(forceBall, forceBallSpawnPoint.position, Quaternion.identity);
                animatedWitch.GetComponent<Animation>().Play("forceBallShoot");
                canSpawnForceBall = false;
                if (canPlaySound)
                {
                    GetComponent<AudioSource>().clip = forceBallSound;
                    GetComponent<AudioSource>().Play();
                    canPlaySound = false;
                }

                yield return new WaitForSeconds(animatedWitch.GetComponent<Animation>()["forceBallShoot"].length);
                var forward = transform.TransformDirection(Vector3.forward);
                // The ball is pushed only if a ray along the witch's facing hits a collider.
                if (Physics.Raycast(transform.position, forward))
                    clone.GetComponent<Rigidbody>().AddForce(forward * forceBallSpeed);

                canPlaySound = true;
                
                if (lumbricusAudio)
                {
                    lumbricus.GetComponent<AudioSource>().PlayOneShot(witchAttack);
                    GetComponent<AudioSource>().PlayOneShot(plasmaSound);
                    lumbricusAudio = false;
                }

                targetPosition = pathpoint[1].position;
                // Resetting these lets the next frame's Battle resume the laps and count three
                // more.
                loop = true;
                pathCount = 0;

                attacking = false;
                yield return new WaitForSeconds(3);

                // Each branch clears canGoo, so only one pattern runs per attack even as gooCount
                // changes between checks.
                if (gooCount == 0 && canGoo)
                {
                    lumbricus.GetComponent<AudioSource>().PlayOneShot(witchLaugh);
                    gooBallMiddle.GetComponent<GreenGooBallMiddle>().canGoo2 = true;
                    gooBallRight.GetComponent<GooBallRight>().canGoo = true;
                    gooBallLeft.GetComponent<GooBallLeft>().canGoo = true;
                    gooCount++;
                    canGoo = false;
                }

                if (gooCount == 1 && canGoo)
                {
                    lumbricus.GetComponent<AudioSource>().PlayOneShot(witchLaugh);
                    gooBallMiddle.GetComponent<GreenGooBallMiddle>().canGoo = true;
                    gooBallRight.GetComponent<GooBallRight>().canGoo2 = true;
                    gooBallLeft.GetComponent<GooBallLeft>().canGoo = true;
                    gooCount++;
                    canGoo = false;
                }

                if (gooCount == 2 && canGoo)
                {
                    lumbricus.GetComponent<AudioSource>().PlayOneShot(witchLaugh);
                    gooBallMiddle.GetComponent<GreenGooBallMiddle>().canGoo = true;
                    gooBallRight.GetComponent<GooBallRight>().canGoo = true;
                    gooBallLeft.GetComponent<GooBallLeft>().canGoo2 = true;
                    gooCount = 0;
                    canGoo = false;
                }
            }
        }
    }
    
    IEnumerator CanGetHit()
    {
        // Clearing battle stops new Battle coroutines; the witch is then held, kinematic, at point
        // 2 for three seconds.
        battle = false;
        canGetHit = false;
        transform.position = pathpoint[2].position;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(3);
        GetComponent<Rigidbody>().isKinematic = false;
        battle = true;

    }
}
