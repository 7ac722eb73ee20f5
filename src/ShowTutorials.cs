/*
 * On click, hides the tutorial panel and shows the how-to-play panel.
 */
using UnityEngine;

public class ShowTutorials : MonoBehaviour
{
	public GameObject tutorialUI,howToPlayUI;

	void OnClick ()
	{
		NGUITools.SetActive(tutorialUI,false);
		NGUITools.SetActive(howToPlayUI,true);
	}
}
