/*
 * Returns from a world view to world selection: shows worldSelect, then hides the leaf, green
 * apple and yellow seed objects and currentWorld.
 */
using UnityEngine;

public class WorldBackButton : MonoBehaviour {

	public GameObject currentWorld;
	public GameObject worldSelect;
	public GameObject transparentLeafs;
	public GameObject greenApples;
	public GameObject yellowSeeds;

	void OnClick () 
	{
		NGUITools.SetActive (worldSelect, true);
		NGUITools.SetActive (transparentLeafs, false);
		NGUITools.SetActive (greenApples, false);
		NGUITools.SetActive (yellowSeeds, false);
		NGUITools.SetActive (currentWorld, false);
	}
}
