/*
 * Drives a demo scene: it shows the current time with milliseconds each frame, quits on Escape and
 * has button handlers that forward to the screenshot manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
	public class MobileScreenshotDemo : MonoBehaviour {
		public Text timeText;
		public List<Camera> cameraList = new List<Camera>();

		// Use this for initialization
		void Start () {
			
		}
		// Update is called once per frame
		void Update () {
			if (timeText != null) {
				timeText.text = System.DateTime.Now.ToLongTimeString () + "  "
					+ System.DateTime.Now.Millisecond.ToString ("D3");
			}

			if (Input.GetKeyUp (KeyCode.Escape)) {
				Application.Quit ();
			}
		}

		#region button method
		public void GetScreenshot(){
			// The cast picks the overload that takes a callback; a bare null could also match the
			// camera and camera-list overloads.
			MobileScreenshotManager.Instance ().GetScreenshot ((System.Action<ScreenshotData>)null);
		}
		public void GetScreenshotWithSingleCamera(int index){
			MobileScreenshotManager.Instance ().GetScreenshot (cameraList [index]);
		}
		public void GetScreenshotWithCameraList(){
			MobileScreenshotManager.Instance ().GetScreenshot (cameraList);
		}
		public void ClearAllScreenshots(){
			MobileScreenshotManager.Instance ().ClearAllScreenshots ();
		}
		#endregion
	}
}
