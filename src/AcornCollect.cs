using UnityEngine;

/// <summary>
/// Acorns are carried one at a time: canCollect is cleared on pickup and set again only when the
/// carrier reaches wizardZone, which also bumps acornCount. The dialogue branches expect acornCount
/// of 0 to 3, so acorns needs three entries.
/// </summary>
[System.Serializable]
public class AcornCollect : MonoBehaviour
{
    //Publics
    public GameObject[] acorns;
    public GameObject wizardZone;
    public GameObject[] jumpPads;

    //Privates
    private int acornCount = 0;

    //Bools
    private bool canCollect = true;
    
    //Objects
    private GameObject apple;

    //Scripts
    public PlatformerController controller;
    private GameObject redapple;

    //Audios
    public AudioClip keyCollect;

    //Particles
    public GameObject acornParticle;

    //Bools
    private bool canPlaySound1 = true;
    private bool canPlaySound2 = true;
    
    //Publics
    public AudioClip wizardSound1;
    public AudioClip wizardSound2;
    public GameObject wizardUI;
    public GameObject wizardLabel1;
    public GameObject wizardLabel2;
    public GameObject wizardLabel3;
    public GameObject wizardLabel4;
    public GameObject wizardLabel5;
    public GameObject wizardUIButton;
    private bool canLabel1 = true;
    private bool canLabel2 = true;
    public GameObject[] powerTree;
    private bool canDisplayWarning = true;
    public GameObject sprite;
    public AudioClip vultaire_Lightning;

    //Cameras
    public Transform introCameraStartPoint;
    public Transform introCameraEndPoint;
    private Camera mainCamera;
    public Camera cameraIntro;

    //Objects
    public GameObject wizardParent;
    public GameObject wizardApple;

    //Audios
    public AudioClip blastOff;

    //Objects
    public GameObject thunderball;

    //Particles
    public GameObject explosion;

    /// <summary>
    /// Runs before Start, so the intro camera is already at its start point and the wizard UI
    /// hidden on the first rendered frame.
    /// </summary>
    public virtual void Awake()
    {
        // Caches the camera being used.
        mainCamera = Camera.main;
        
        // Sets the UI to be disabled in the beginning of the game.
        NGUITools.SetActive(wizardUI, false);

        // Sets the camera position to the beginning position.
        cameraIntro.transform.position = introCameraStartPoint.position;
    }

    /// <summary>
    /// Start is a coroutine: player control stays off for the 3 second fall plus the 6 second pan,
    /// about 9 seconds in all, and comes back only when both waits end.
    /// </summary>
    virtual public System.Collections.IEnumerator Start()
    {
        #region Loading Functions and Caching

        thunderball.SetActive(false);

        // Sets the wizard in the tree to be disabled in the beginning of the game.
        powerTree[0].SetActive(false);
        // powerTree and jumpPads are indexed directly, so they need at least two and three entries
        // or Start throws before the intro runs.
        powerTree[1].SetActive(false);

        // Finds Red Apple in scene.
        redapple = GameObject.FindWithTag("Player");

        // Grabs the controller component of Red Apple.
        controller = GetComponent(typeof(PlatformerController)) as PlatformerController;

        // Disables "PlatformerController" script in Red Apple.
        controller.enabled=false;

        // Disables the Jump Pads in the level.
        jumpPads[0].SetActive(false);
        jumpPads[1].SetActive(false);
        jumpPads[2].SetActive(false);

        // Finds the parent object.
        apple = GameObject.FindWithTag("Parent");

        #endregion

        #region Intro Camera Function

        // Disables the main camera.
        mainCamera.enabled = false;

        // Enables the intro camera.
        cameraIntro.enabled = true;

        //Waits for 3 seconds to let Red Apple fall to the ground.
        yield return new WaitForSeconds(3);

        // Sets the camera position to the beginning position.
        Vector3 startPosition = introCameraStartPoint.position;

        // Sets the camera position to the end position.
        Vector3 endPosition = introCameraEndPoint.position;

        // Moves the camera from one position to the next in 6 seconds.
        StartCoroutine(MoveCamera(cameraIntro.transform, startPosition, endPosition, 6f));

        // Waits for 6 seconds for intro camera to finish animation.
        yield return new WaitForSeconds(6);

        // Enables the main camera.
        mainCamera.enabled = true;

        // Disables the intro camera.
        cameraIntro.enabled = false;

        // Enables the "PlatformerController" script in Red Apple.
        controller.enabled=true;

        #endregion
    }

    /// <summary>
    /// As a coroutine, each trigger entry runs on its own. The wizard dialogue branches yield
    /// mid-way, so a second entry during the wait can start another pass that overlaps the first.
    /// </summary>
    virtual public System.Collections.IEnumerator OnTriggerEnter(Collider other) 
    {
        #region Layer 1 Collect Functions

        // Checks to see if Red Apple ran into the acorns.
        if (other.gameObject == acorns[0] && canCollect == true)
        {
            // Plays the sound of an acorn being collected.
            GetComponent<AudioSource>().PlayOneShot(keyCollect);

            // Disables acorn.
            acorns[0].SetActive(false);
            
            // Gets the location of Red Apple and spawns an acorn particle.
            Instantiate(acornParticle, redapple.transform.position, Quaternion.identity);
            
            // Sets 'canCollect' to false so doesn't collect 2 acorns by mistake.
            canCollect = false;
        }

        // All three acorn checks share canCollect, so once one clears it, no other acorn in the
        // same call or later can be taken until the wizard zone is reached.
        if (other.gameObject == acorns[1] && canCollect == true)
        {
            // Plays the sound of an acorn being collected.
            GetComponent<AudioSource>().PlayOneShot(keyCollect);

            // Disables Acorn.
            acorns[1].SetActive(false);
            
            // Gets the location of Red Apple and spawns an acorn particle.
            Instantiate(acornParticle, redapple.transform.position, Quaternion.identity);
            
            // Sets 'canCollect' to false so doesn't collect 2 acorns by mistake.
            canCollect = false;
        }

        if (other.gameObject == acorns[2] && canCollect == true)
        {
            // Plays the sound of an acorn being collected.
            GetComponent<AudioSource>().PlayOneShot(keyCollect);

            // Disables Acorn.
            acorns[2].SetActive(false);
            
            // Gets the location of Red Apple and spawns an acorn particle.
            Instantiate(acornParticle, redapple.transform.position, Quaternion.identity);
            
            // Sets 'canCollect' to false so doesn't collect 2 acorns by mistake.
            canCollect = false;
        }

        #endregion

        #region Layer 1 Warning Function

        // This runs after the collect block, on touching any acorn, and only once per scene. At
        // timeScale 0.0001 the world is all but frozen; nothing shown here sets timeScale back.
        if ((other.gameObject == acorns[0] && canDisplayWarning == true) || (other.gameObject == acorns[1] && canDisplayWarning == true) || (other.gameObject == acorns[2] && canDisplayWarning == true))
        {
            // Sets 'canDisplayWarning' to false so the warning text boxes doesn't display again in the scene.
            canDisplayWarning = false;

            // Slows down time in the scene down.
            Time.timeScale = 0.0001f; 
            
            // Enables the Wizard UI.
            wizardUI.SetActive(true);
            
            // Sets the Wizard UI Labels to be disabled.
            wizardLabel1.SetActive(false);
            // Hiding every other label keeps label 5 the only visible text in the shared wizard
            // UI.
            wizardLabel2.SetActive(false);
            wizardLabel3.SetActive(false);
            wizardLabel4.SetActive(false);
            
            // Sets the Wizard UI Label to warning label to be enabled to display to the player.
            wizardLabel5.SetActive(true);
        }

        #endregion

        #region Layer 2 Collect Functions

        // Checks to see if Red Apple ran into the Wizard Zone.
        if (other.gameObject == wizardZone && !canCollect)
        {
            // Adds 1 to 'acornCount' to keep track of the amount of acorns the player brought to the Wizard.
            acornCount ++;

            // Sets 'canCollect' to be true to allow functions in the first layer of the set 'Collect Functions' to work again.
            canCollect = true;
        }

        #endregion

        #region Layer 2 Wizard Chatting Functions

        // Checks to see how many acorns the player brought to the Wizard and if it finished saying the dialogue.
        if (other.gameObject == wizardZone && acornCount == 1 && canPlaySound1 == true)
        {
            // Plays the sound of the Wizard chatting.
            GetComponent<AudioSource>().PlayOneShot(wizardSound1);
            
            // Sets the volume to 100%.
            GetComponent<AudioSource>().volume = 1f;
            
            // Sets 'canPlaySound1' to false so audio plays only once.
            canPlaySound1 = false;
            
            // Enables the Wizard UI.
            wizardUI.SetActive(true);
            
            // Disables the other UIs.
            wizardLabel1.SetActive(false);
            // The four labels share one UI, so each dialogue branch hides all the others before
            // showing its own.
            wizardLabel2.SetActive(false);
            wizardLabel4.SetActive(false);
            wizardLabel5.SetActive(false);
            
            // Enables the dialogue label in the UI.
            wizardLabel3.SetActive(true);
            
            // Disables the UI button.
            wizardUIButton.SetActive(false);

            // Disables the pop up sprite telling the key being brought out of sight.
            sprite.SetActive(false);

            // Disables 'PlatformerController' so Red Apple won't move during dialogue audio.
            controller.enabled = false;

            // Stops Red Apple from moving.
            controller.movement.isMoving = false;
            
            // Waits 4 seconds.
            yield return new WaitForSeconds(4);
            
            // Sets 'PlatformerController' to be enabled.
            controller.enabled = true;
            
            // Allows Red Apple to run again.
            controller.movement.isMoving = true;
            
            // Sets the volume to 20%.
            GetComponent<AudioSource>().volume = 0.2f;
            
            // Disables the Wizard UI.
            wizardUI.SetActive(false);
        }

        // Checks to see how many acorns the player brought to the Wizard and if it finished saying the dialogue.
        if (other.gameObject == wizardZone && acornCount == 2 && canPlaySound2 == true)
        {
            // Plays the sound of the Wizard chatting.
            GetComponent<AudioSource>().PlayOneShot(wizardSound2);
            
            // Sets the volume to 100%.
            GetComponent<AudioSource>().volume = 1f;
            
            // Sets 'canPlaySound2' to false so audio plays only once.
            canPlaySound2 = false;
            
            // Enables the Wizard UI.
            wizardUI.SetActive(true);
            
            // Enables the dialogue label in the UI.
            wizardLabel4.SetActive(true);
            
            // Disables the other UIs.
            wizardLabel1.SetActive(false);
            // Label 4 is turned on before the others are turned off; that order is harmless
            // because none of the others is label 4.
            wizardLabel2.SetActive(false);
            wizardLabel3.SetActive(false);
            wizardLabel5.SetActive(false);
            
            // Disables the pop up sprite telling the key being brought out of sight.
            sprite.SetActive(false);

            // Disables the UI button.
            wizardUIButton.SetActive(false);
            
            // Disables 'PlatformerController' so Red Apple won't move during dialogue audio.
            controller.enabled = false;
            
            // Stops Red Apple from moving.
            controller.movement.isMoving = false;
            
            // Waits 3 seconds.
            yield return new WaitForSeconds(3);
            
            // Sets 'PlatformerController' to be enabled.
            controller.enabled = true;
            
            // Allows Red Apple to run again.
            controller.movement.isMoving = true;
            
            // Sets the volume to 20%.
            GetComponent<AudioSource>().volume = 0.2f;
            
            // Disables the Wizard UI.
            wizardUI.SetActive(false);
        }

        #endregion

        #region Layer 2 Dialogue Label Functions

        // Checks to see if Red Apple reached the Wizard Zone without any acorns.
        if (other.gameObject == wizardZone && acornCount == 0 && canLabel1 == true)
        { 
            // Sets 'canLabel1' to false so dialogue doesn't play again.
            canLabel1 = false;

            // Slows down time in the scene.
            Time.timeScale = 0.0001f;

            // Slows down Red Apple's idle animation.
            redapple.GetComponent<Animation>()["RedIdle"].speed = 1/Time.timeScale;

            // Slows down Wizard's idle animation.
            wizardApple.GetComponent<Animation>()["WizardIdle"].speed = 1/Time.timeScale;

            // Enables the Wizard UI.
            wizardUI.SetActive(true);
            
            // Enables the Label1 Dialogue UI from the Wizard UI.
            wizardLabel1.SetActive(true);

            // Disables the remaining Label Dialogue UI's from the Wizard UI.
            wizardLabel2.SetActive(false);
            // Shown with no acorns delivered. Time is near frozen, and the idle speeds are set to
            // 1/timeScale (10000) so both idles still play at normal speed.
            wizardLabel3.SetActive(false);
            wizardLabel4.SetActive(false);
            wizardLabel5.SetActive(false);
        }

        // Checks to see if Red Apple reached the Wizard Zone with all three acorns.
        if (other.gameObject == wizardZone && acornCount == 3 && canLabel2 == true)
        { 
            // Sets 'canLabel2' to false so dialogue doesn't play again.
            canLabel2 = false;

            // Slows down time in the scene.
            Time.timeScale = 0.0001f;

            // Slows down Red Apple's idle animation.
            redapple.GetComponent<Animation>()["RedIdle"].speed = 1/Time.timeScale;

            // Slows down Wizard's idle animation.
            wizardApple.GetComponent<Animation>()["WizardIdle"].speed = 1/Time.timeScale;

            // Enables the Wizard UI.
            wizardUI.SetActive(true);

            // Enables the Label2 Dialogue UI from the Wizard UI.
            wizardLabel2.SetActive(true);

            // Disables the remaining Label Dialogue UI's from the Wizard UI.
            wizardLabel1.SetActive(false);
            // Shown once acornCount reaches 3. This is the only branch that turns the UI button
            // on; the other branches turn it off.
            wizardLabel3.SetActive(false);
            wizardLabel4.SetActive(false);
            wizardLabel5.SetActive(false);

            // Enables the UI button from the Wizard UI.
            wizardUIButton.SetActive(true);

            // Enables the pop up sprite telling the key being brought out of sight.
            sprite.SetActive(true);
        }
        
        #endregion
    }

    /// <summary>
    /// Wizard cast sequence. Control is off for the 5 second wait, then the wizard is freed, jump
    /// pads are enabled and, 2 seconds later, wizardParent is hidden. It relies on these
    /// WaitForSeconds running at normal time, so timeScale must be restored before it starts.
    /// </summary>
    virtual public System.Collections.IEnumerator CanSpawnAcornJump()
    {
        #region Cast and Blast Off Functions

        // Takes control away from Red Apple and sets 'isMoving' to false.
        controller.canControl = false;
        // Both canControl and isMoving are cleared so the player neither takes input nor keeps a
        // running state while the wizard casts.
        controller.movement.isMoving = false;

        // Plays the sound of a magical lightning bolt.
        GetComponent<AudioSource>().PlayOneShot(vultaire_Lightning);

        // Plays the Wizard Cast animation.
        wizardApple.GetComponent<Animation>().CrossFade("WizardCast");

        // Sets the thunderball to be active.
        thunderball.SetActive(true);

        // Waits for the animation to finish.
        yield return new WaitForSeconds(5);

        // Spawns an explosion in the location of the wizard tree.
        Instantiate(explosion, wizardParent.transform.position, Quaternion.identity);

        // Sets the thunderball game object inactive.
        thunderball.SetActive(false);

        // Removes the constraints of the Rigidbody Script.
        wizardParent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        // Adds force to the tree when he "Blasts Off".
        wizardParent.GetComponent<Rigidbody>().AddForce(Vector3.up * 10000);

        // Plays "Blast Off" sound.
        GetComponent<AudioSource>().PlayOneShot(blastOff);

        // Sets RedApple as able to move again.
        controller.canControl=true;
        
        // Sets 'isMoving' to true to allow Red Apple to run again.
        controller.movement.isMoving=true;

        // Sets the Wizard in the tree to the level tree to be enabled in the scene.
        powerTree[0].SetActive(true);
        // powerTree and jumpPads must again hold at least two and three entries.
        powerTree[1].SetActive(true);

        // Enables the Jump Pads in the level.
        jumpPads[0].SetActive(true);
        jumpPads[1].SetActive(true);
        jumpPads[2].SetActive(true);

        // Waits for 2 seconds.
        yield return new WaitForSeconds(2);

        // Disables the Wizard in the tree.
        wizardParent.SetActive(false);

        #endregion
    }

    /// <summary>
    /// Linear pan over time seconds: rate = 1/time, so for time 6 at 60 fps i grows by about 0.0028
    /// a frame. i can go past 1 on the last frame, and Lerp clamps it to endPosition. time must be
    /// above zero or rate is infinite.
    /// </summary>
    virtual public System.Collections.IEnumerator MoveCamera(Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time)
    {
        // Uses scaled deltaTime, so a changed timeScale stretches or shortens the pan.
        float i= 0.0f;
        float rate= 1.0f / time;
        while (i < 1.0f) {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
            yield return null;
        }
    }
    public virtual void Main() {}
}
