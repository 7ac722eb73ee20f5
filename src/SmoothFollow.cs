using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	public SmoothFollow()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		// Yaw and height are eased separately; position is then rebuilt from the target each
		// frame, so only rotation and height lag.
		float y = target.eulerAngles.y;
		float y2 = target.position.y + height;
		float y3 = transform.eulerAngles.y;
		float y4 = transform.position.y;
		// At 60 fps with damping 3 the gap closes about 5% per frame.
		y3 = Mathf.LerpAngle(y3, y, rotationDamping * Time.deltaTime);
		y4 = Mathf.Lerp(y4, y2, heightDamping * Time.deltaTime);
		Quaternion quaternion = Quaternion.Euler(0f, y3, 0f);
		transform.position = target.position;
		// Places the camera distance units behind the target along the eased yaw.
		transform.position -= quaternion * Vector3.forward * distance;
		float num = y4;
		Vector3 position = transform.position;
		float x;
		position.y = x = num;
		transform.position = position;
		transform.LookAt(target);
	}

	public virtual void Main()
	{
	}
}
