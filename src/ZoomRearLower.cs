/*
 * When the object tagged "Parent" enters this trigger, the view switches from the main camera to
 * camera2, snowball shooting is allowed, and zoomTrigger1 is deactivated.
 */
using UnityEngine;

[System.Serializable]
public class ZoomRearLower : MonoBehaviour
{

	public Camera camera2;
	private GameObject apple;
	public GameObject snowBallSpawnPoint;
	private SnowBallShoot snowBallShoot;
	public GameObject zoomTrigger1;

	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");

		// camera2 starts disabled, so the main camera renders until the trigger fires.
		camera2.enabled = false;

		snowBallShoot = (SnowBallShoot)snowBallSpawnPoint.GetComponent(typeof(SnowBallShoot));
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == apple)
		{			
			camera2.enabled = true;
			Camera.main.enabled = false;
			snowBallShoot.canShoot = true;

			NGUITools.SetActive(zoomTrigger1, false);
		}
	}
}
