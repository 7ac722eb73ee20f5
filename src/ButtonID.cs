/*
 * Plain data holder with two strings and an integer level, set per object.
 */
using UnityEngine;

public class ButtonID : MonoBehaviour
{

public string who;
public string id;

public int idLevel;

}
