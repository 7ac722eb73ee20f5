/*
 * Records play as numbered PNG frames. The window is set to 1136 by 640 and time advances at a
 * fixed rate. A new folder name is found by appending 1, 2 and so on until the name does not
 * exist, and every Update saves a frame named by frame count.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class TakeScreenShots_iPhone5 : MonoBehaviour
{
	public string folder = "ScreenshotFolder";
	public int frameRate = 25;
	public int count;
	private string realFolder = String.Empty;
	
	public virtual void Awake () {
		Screen.SetResolution(1136,640,false);
	} 
	
	public virtual void Start () {	
		// Game time advances by 1/frameRate per frame, for example 0.04 s at 25, whatever the real
		// speed.
		Time.captureFramerate = frameRate;
		realFolder = folder;
		count = 1;
		while ( Directory.Exists(realFolder) ) {
			realFolder = (folder + count);
			count = (count + 1);
		}	
		Directory.CreateDirectory(realFolder);
	}
	
	public virtual void Update () {
		var fileName = String.Format("{0}/{1:D04} shot.png", realFolder, Time.frameCount);
		Application.CaptureScreenshot(fileName);

	}

	public virtual void Main () {}
}
