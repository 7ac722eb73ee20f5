/*
 * Counts entries by Finish-tagged colliders; the sixth starts RingFinish once, which switches to
 * cam2, slides it between the two camera points, reveals the hidden key and cloud with a light,
 * then returns to the main camera.
 */
using UnityEngine;
using System.Collections;

public class RingSequence : MonoBehaviour {
	
	public Transform[] rings;
	
	public Camera mainCam;
	public Camera cam2;
	
	public int ringCount;
	
    public Transform cameraStartPoint;
    public Transform cameraEndPoint;
    
    public GameObject key;
    public GameObject cloud;
    
    public GameObject lightSource;

    private bool ringFinished;

		public virtual void	Start () {
		
		mainCam.enabled = true;
		cam2.enabled = false;
		
		key.GetComponent<Renderer>().enabled = false;
		cloud.GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void Update () {
		
		// ringFinished stops a count held at 6 from restarting the sequence every frame.
		if (ringCount == 6 && !ringFinished) {
			ringFinished = true;
			StartCoroutine(RingFinish());
		}
	
	}
	
	public virtual void OnTriggerEnter ( Collider other ) {
		
		if (other.tag == "Finish") {
			ringCount = ringCount + 1;
		}
	
	}
	
	public virtual IEnumerator	RingFinish () {
    
        Vector3 startPosition = cameraStartPoint.transform.position;
        Vector3 endPosition = cameraEndPoint.transform.position;
        
        cam2.enabled = true;
        mainCam.enabled = false;
        
        StartCoroutine(MoveCamera(cam2.transform, startPosition, endPosition, 4.0f));
        // Waits a second longer than the 4 s camera move, so the camera has arrived before the key
        // appears.
        yield return new WaitForSeconds(5);
        
        Instantiate(lightSource, key.transform.position, Quaternion.identity);
        key.GetComponent<Renderer>().enabled = true;
        cloud.GetComponent<Renderer>().enabled = true;
        
        yield return new WaitForSeconds(2);
        
        cam2.enabled = false;
        mainCam.enabled = true;
        
    }
    
    public virtual IEnumerator MoveCamera ( Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time) {
        var i = 0.0f;
        var rate = 1.0f / time;
        // i grows by deltaTime / time; for time 4 with 0.02 s frames that is 0.005 per frame,
        // about 200 frames, and Lerp clamps the final overshoot to endPosition.
        while (i < 1.0f) {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
            yield return null;
        }
    }
}
