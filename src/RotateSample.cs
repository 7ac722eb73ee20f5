/*
 * Starts an iTween rotation of 0.25 turn (90 degrees) on x that ping-pongs with a back ease after
 * a 0.4-second delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
	void Start()
	{
		iTween.RotateBy( gameObject, iTween.Hash( "x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4 ) );
	}
}
