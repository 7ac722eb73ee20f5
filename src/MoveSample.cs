/*
 * Starts an iTween move of 2 units on x that eases in and out and ping-pongs endlessly after a
 * 0.1-second delay.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
	void Start()
	{
		iTween.MoveBy( gameObject, iTween.Hash( "x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1 ) );
	}
}
