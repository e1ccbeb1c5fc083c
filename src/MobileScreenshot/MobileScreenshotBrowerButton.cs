/*
 * Keeps the persisted count of new screenshots shown on the browser button. A static field mirrors
 * a PlayerPrefs value, and the static refresh clamps and stores it, then asks the latest started
 * instance to update its label and dot badge. Clicking the button opens the browser at the first
 * entry.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
	public class MobileScreenshotBrowerButton : MonoBehaviour {
		#region new cover
		public Transform dotFlag;
		public static int elementCount;
		public Text targetElementCountText;
		#endregion

		public RectTransform rootTransform;

		#region global api
		private static MobileScreenshotBrowerButton _instance = null;
		public static MobileScreenshotBrowerButton Instance(){
			return _instance;
		}
		#endregion

		public void Reset(){
			rootTransform = gameObject.GetComponent<RectTransform> ();
		}

		// Use this for initialization
		void Start () {
			// The last button to start becomes the target of static refreshes and of the auto-show
			// save animation.
			_instance = this;
			if (rootTransform == null) {
				rootTransform = gameObject.GetComponent<RectTransform> ();
			}
			GetComponent<Button> ().onClick.AddListener (ShowScreenshotBrowser);
			// Loaded from PlayerPrefs and shown without tweening, so the badge appears in its
			// final state.
			elementCount = GetElementCount ();
			FreshElementCount (true);
		}

		#region animation
		public static void AddElementCount(int count = 1){
			MobileScreenshotBrowerButton.FreshElementCount (elementCount + count);
		}
		public static void ClearElementCount(){
			MobileScreenshotBrowerButton.FreshElementCount (0);
		}
		public static void FreshElementCount(int count){
			elementCount = count;
			// Negative totals are clamped, e.g. 1 plus -2 becomes 0.
			if (elementCount < 0) {
				elementCount = 0;
			}
			MobileScreenshotBrowerButton.SetElementCount (elementCount);

			if (Instance () != null) {
				Instance ().FreshElementCount (false);
			}
		}
		void FreshElementCount( bool withoutTween = false){
			if (targetElementCountText != null) {
				targetElementCountText.text = elementCount.ToString ();
			}
			if (dotFlag != null) {
				// A hidden dot pops in with an overshoot over 0.5 s; a dot already at full size
				// pulses to 1.2 and back in two 0.2 s loops.
				if (elementCount > 0) {
					if (withoutTween) {
						dotFlag.localScale = Vector3.one;
					} else if (dotFlag.localScale != Vector3.one) {
						dotFlag.DOScale (1.0f, 0.5f).SetEase (Ease.OutBack).SetUpdate (true);
					} else {
						dotFlag.DOScale (1.2f, 0.2f).SetUpdate (true).SetLoops (2, LoopType.Yoyo);
					}
				} else {
					if (withoutTween) {
						dotFlag.localScale = Vector3.zero;
					} else {
						dotFlag.DOScale (0.0f, 0.2f).SetUpdate (true);
					}
				}
			}
		}
		#endregion

		#region main logic
		public void ShowScreenshotBrowser(){
			MobileScreenshotManager.Instance().Show(0);
		}
		public void ShowScreenshotBrowserWithIndex(){
			MobileScreenshotManager.Instance().Show(elementCount);
		}

		#endregion

		#region static util method
		public static int GetElementCount(){
			return PlayerPrefs.GetInt ("MobileScreenshotBrowerButton_ElementCount", 0);
		}
		public static void SetElementCount(int count){
			PlayerPrefs.SetInt ("MobileScreenshotBrowerButton_ElementCount", count);
		}
		#endregion
	}
}
