// Stand-in for the parts of NGUI the scripts call (NGUITools.SetActive, UILabel, UIRoot): own code
// written from the callers. A click on a button is NGUI's OnClick message, which the host sends
// to the button's object with SendMessage.
using UnityEngine;

public static class NGUITools
{
	// Switches the object and every object below it.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null)
			return;
		if (state)
			go.SetActive(true);
		foreach (Transform child in go.transform)
			SetActive(child.gameObject, state);
		if (!state)
			go.SetActive(false);
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
}
