/*
 * Moves the player object into a cave when it touches this trigger, hiding the move behind a fade
 * to black and back. Start caches the object tagged Parent and the fade component on camera2, and
 * hides collectibles 1 and 2. The trigger then swaps collectible 0 for 1, teleports the player and
 * parents camera2 to it. Once caveEnabled is set, LateUpdate keeps camera2 aimed at the player.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Dash_EnterCave : MonoBehaviour
{
    private GameObject apple;
    public Transform caveStartPosition;
    private YellowCameraScrolling scrolling;
    private bool caveEnabled;
    public Camera camera2;
    public Camera camera3;
    private Camera mainCamera;
    public GameObject[] rearPosition;
    public Transform caveCameraPosition;
    private CameraFade cameraFade;
    public GameObject[] collectibles;

    public void Start()
    {
        camera3.enabled = false;
        mainCamera = Camera.main;
        apple = GameObject.FindWithTag("Parent");
        scrolling = (YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling));
        cameraFade = (CameraFade)camera2.GetComponent(typeof(CameraFade));
        NGUITools.SetActive(collectibles[1], false);
        NGUITools.SetActive(collectibles[2], false);
    }

    public IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject == apple)
        {
            cameraFade.StartFade(new Color(0f, 0f, 0f, 1f), 1);
            // The teleport waits for the one-second fade to black so the move happens off screen.
            yield return new WaitForSeconds(1);
            apple.transform.position = caveStartPosition.position;
            camera2.transform.position = caveCameraPosition.localPosition;
            // Parenting after placing keeps camera2's world position, so it then follows the
            // player at that offset.
            camera2.transform.parent = apple.transform;
            caveEnabled = true;
            NGUITools.SetActive(rearPosition[0], false);
            NGUITools.SetActive(rearPosition[1], false);
            cameraFade.StartFade(new Color(0f, 0f, 0f, 0f), 1);
            NGUITools.SetActive(collectibles[0], false);
            NGUITools.SetActive(collectibles[1], true);
        }
    }

    public void LateUpdate()
    {
        if (caveEnabled)
            camera2.transform.LookAt(apple.transform);
    }


    /// <summary>
    /// Moves a transform in a straight line over time seconds, with rate as the fraction covered
    /// per second: time 2 at 60 frames per second adds about 0.0083 per frame and ends after
    /// roughly 120 frames, and Lerp clamps the last overshoot to endPosition.
    /// </summary>
    public IEnumerator MoveCamera(Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time)
    {
        float i = 0;
        float rate = 1 / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
            yield return null;
        }
    }
}
