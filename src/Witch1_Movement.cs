/*
 * Flies a witch boss around a loop of path points and stops it for a tornado attack after enough
 * laps. Update starts a Battle coroutine each frame, and each run does one steering step. When the
 * witch passes point 3 it counts a lap. When it reaches point 1 the tornado is re-armed. CanGetHit
 * takes over when canGetHit is set: it pauses Battle, moves the witch to point 2 and freezes its
 * physics for three seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Witch1_Movement : MonoBehaviour
{
    public Transform[] pathpoint;
    public int currentPathPoint;
    public float speed = 5;
    public bool loop = true;
    public float rotateSpeed = 500;
    private Quaternion enemyRotate;
    public bool canCount = true;
    /// <summary>
    /// Starts at 1, so the first pass of point 3 already reaches the attack threshold of 2.
    /// </summary>
    public int pathCount = 1;
    public AudioClip tornadoSound;
    public GameObject animatedWitch;
    public GameObject tornado;
    public Transform tornadoSpawnPoint;
    public bool canPlaySound = true;
    private GameObject player;
    public bool attacking;
    public bool canSpawnTornado = true;
    public GameObject tornadoRing;
    public bool canSpawnTornadoRing = true;
    public Vector3 target;
    public bool canGetHit;
    public bool battle = true;
    public GameObject lumbricus;
    public AudioClip witchLaugh;
    public bool lumbricusAudio = true;

    
	
    public virtual void Awake()
    {
        // The player is the object tagged "Parent"; the attack turns the witch to face it.
        player = GameObject.FindWithTag("Parent");

        // Path point 0 becomes a point left where the witch starts, so her loop returns there.
        pathpoint[0] = new GameObject("WitchStart").transform;
        pathpoint[0].position = transform.position;
    }

    public virtual void Start()
    {
        // The flying clip loops, while the shoot and hit clips play once per Play call.
        animatedWitch.GetComponent<Animation>()["WitchWormFly"].wrapMode = WrapMode.Loop;
        animatedWitch.GetComponent<Animation>()["forceBallShoot"].wrapMode = WrapMode.Once;
        animatedWitch.GetComponent<Animation>()["WitchHit"].wrapMode = WrapMode.Once;
    }

    public virtual void Update()
    {
        // Update starts a new Battle coroutine every frame while battle is true, except during the
        // 2-second attack wait, which the attacking coroutine finishes alone.
        if (canGetHit) StartCoroutine(CanGetHit());
        if (battle && !attacking) StartCoroutine(Battle());
    }

    public virtual IEnumerator Battle()
    {
        Vector3 velocity = Vector3.zero;
        if (currentPathPoint < pathpoint.Length)
        {
            target = pathpoint[currentPathPoint].position;
            Vector3 move = target - transform.position;
            // While the witch is still turning, it keeps its current rigidbody velocity.
            velocity = GetComponent<Rigidbody>().velocity;
            
            // Within 1 unit the index moves on, but this frame still steers toward the old target.
            if(move.magnitude < 1) currentPathPoint++;
            
            float angle = Vector3.Angle(move, transform.forward);

            // The witch only moves forward once it faces within 2 degrees of the target; until
            // then it just rotates.
            if (angle > 2.0f)
            {
                enemyRotate = Quaternion.FromToRotation(Vector3.forward, move);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
            }
            else
            {
                velocity = move.normalized * speed;
            }
        }
        else if(loop) currentPathPoint = 0;

        GetComponent<Rigidbody>().velocity = velocity;
        // canCount limits this to one count per lap. With pathCount at 1, the first pass gives 2
        // and an attack; after the reset to 0, two laps are needed.
        if (currentPathPoint == 3 && canCount)
        {
            pathCount ++;
            canCount = false;
        }

        if (currentPathPoint == 1)
        {
            // lumbricusAudio is never set back, so the laugh plays only once.
            if (lumbricusAudio)
            {
                lumbricus.GetComponent<AudioSource>().PlayOneShot(witchLaugh);
                lumbricusAudio = false;
            }
            canCount = true;
            canSpawnTornado = true;
        }

        // Setting attacking stops Update from starting more Battle runs until this one finishes
        // the wait.
        if (pathCount >= 2)
        {
            transform.LookAt(player.transform);
            attacking = true;
            loop = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            
            if (canSpawnTornadoRing)
            {
                Instantiate(tornadoRing, tornadoSpawnPoint.position, Quaternion.identity);
                canSpawnTornadoRing = false;
            }
            animatedWitch.GetComponent<Animation>().Play("forceBallShoot");

            if (canPlaySound)
            {
                GetComponent<AudioSource>().clip = tornadoSound;
                GetComponent<AudioSource>().Play();
                canPlaySound = false;
            }
            yield return new WaitForSeconds(2);
            canSpawnTornadoRing = true;
            
            // This restores the velocity read before the attack. It is skipped if CanGetHit has
            // paused the battle in the meantime.
            if(battle) GetComponent<Rigidbody>().velocity = velocity;

            // Only one tornado spawns per lap, because only reaching point 1 re-arms it.
            if (canSpawnTornado)
            {
                Instantiate(tornado, tornadoSpawnPoint.position, Quaternion.identity);
                canSpawnTornado = false;
            }
            
            canPlaySound = true;
            target = pathpoint[1].position;
            loop = true;
            pathCount = 0;
            attacking = false;
        }
        yield return null;
    }

    public virtual IEnumerator CanGetHit()
    {
        battle = false;
        // Clearing the flag at once means Update starts this coroutine only once per hit.
        canGetHit = false;
        transform.position = pathpoint[2].position;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Kinematic mode keeps physics from moving the witch during the three-second pause.
        GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(3);
        GetComponent<Rigidbody>().isKinematic = false;
        battle = true;
    }
    public virtual void Main()
    {
    }
}
