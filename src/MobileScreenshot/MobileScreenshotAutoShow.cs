/*
 * Pops up a preview of a new screenshot. On save it shrinks and spins the preview into the browser
 * button and bumps that button's counter; on discard it deletes the file and slides the preview
 * away. ShowWithCheck loads the data and starts a countdown, which in auto-hide mode Update turns
 * into the save animation followed by a canvas fade. Each animation ends in EndAnimation, which
 * restores the pose, mask colour and buttons captured in Start. While active with setTimeScale,
 * TimeManager.scale is held at 0, and Hide(true) sets it back to 1.
 */
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
	public class MobileScreenshotAutoShow : MonoBehaviour {
		public bool enableAutoShow = true;

		public float intervalLeft;
		public float autoHideShowDuration = 2.0f;
		public float hideTweenDuration = 0.5f;

		[Space]
		public MobileScreenshotElement showElement;
		public CanvasGroup canvasGroup;

		[Space]
		public bool setTimeScale = true;
		public bool autoHide;

		[Space]
		public MobileScreenshotBrowerButton browerButton;
		public RectTransform animationRoot;
		public RectTransform animationHidePosition;
		public RectTransform animationSavePosition;
		public RectTransform animationSaveInitPosition;
		public Vector3 initLocalPosition;
		public GameObject[] buttons;
		public Image bgMask;
		public Color initBgMaskColor;

		[Space]
		public float maxAnimationLocalScale = 0.25f;
		/// <summary>
		/// x:  move animation to save position
		/// y:  waiting
		/// z:  moving to save position button
		/// </summary>
		public Vector3 saveAnimationDurationVector = new Vector3(0.4f, 0.25f, 0.75f);
		/// <summary>
		/// x: first rotation
		/// y: end rotation
		/// z: last rotation
		/// </summary>
		public Vector3 saveAnimationRotationValueVector = new Vector3(20.0f, -45.0f, -405.0f);
		public Ease saveMoveTweenType = Ease.Linear;

		public void Reset(){
			gameObject.name = MobileScreenshotManager.GetShortTypeName<MobileScreenshotAutoShow> ();
		}

		// Use this for initialization
		void Start () {
			// Saved so that EndAnimation can put the root back after each animation; in auto-hide
			// mode the centre becomes the rest position instead.
			initLocalPosition = animationRoot.localPosition;
			initBgMaskColor = bgMask.color;

			if (autoHide) {
				initLocalPosition = Vector3.zero;
				animationRoot.localPosition = initLocalPosition;
			}
		}
		// Update is called once per frame
		void Update () {
			if (setTimeScale) {
				TimeManager.scale = 0;
			}
			if (autoHide) {
				if (intervalLeft > 0) {
					intervalLeft -= Time.unscaledDeltaTime;
					if (intervalLeft <= 0) {
						Hide ();
					}
				} else {
					if (canvasGroup.alpha > 0) {
						// Fades at 1/hideTweenDuration per second with each frame's step capped at
						// 0.02 s, so with 0.5 s it takes at least 25 frames, and longer on slow
						// frames.
						canvasGroup.alpha -= (1.0f / hideTweenDuration) * Mathf.Clamp(Time.unscaledDeltaTime, 0, 0.02f);
					} else {
						Hide (true);
					}
				}
			}
		}

		#region main logic
		public void ShowWithCheck(ScreenshotData data){
			if (browerButton == null) {
				browerButton = MobileScreenshotBrowerButton.Instance ();
			}
			if (enableAutoShow && ScreenshotData.IsNullOrEmpty(data) == false) {
				gameObject.SetActive (true);
				canvasGroup.alpha = 1;

				showElement.Load (data );
				// Auto-hide mode doubles the wait, e.g. 2.0 s becomes 4.0 s, and removes the
				// buttons because no choice is offered.
				intervalLeft = autoHideShowDuration;

				if (autoHide) {
					intervalLeft *= 2;
					for (int i = 0; i < buttons.Length; i++) {
						buttons [i].gameObject.SetActive (false);
					}
				}
			}
		}
		public void Hide(bool withoutTween = false){
			if (withoutTween) {
				canvasGroup.alpha = 0;
				gameObject.SetActive (false);
				TimeManager.scale = 1;
			} else if (autoHide) {
				BeginSaveAnimation ();
			} else {
				intervalLeft = -1;
			}
		}
		public void DiscardCurrentScreenshot(){
			// The file is removed before the slide-out; EndAnimation then gets saveFlag false, so
			// the browser counter stays unchanged.
			File.Delete (showElement.data.path);
			BeginHideAnimation ();
		}
		public void SaveCurrentScreenshot(){
			BeginSaveAnimation ();
		}
		#endregion

		#region animation
		public void BeginSaveAnimation(){
			float nowScale = maxAnimationLocalScale;
			Vector3 nowPosition = Vector3.zero;
			// Scale follows the ratio of the button's diagonal to the preview's, doubled and then
			// clamped: a 100x100 button over a 1000x1000 root gives 0.2, under the 0.25 cap.
			if (browerButton != null && browerButton.gameObject.activeInHierarchy) {
				Vector2 targetSize = browerButton.rootTransform.rect.size;
				Vector2 baseSize = animationRoot.rect.size;

				nowScale = targetSize.magnitude / baseSize.magnitude * 2;
				nowPosition = browerButton.rootTransform.position;
				nowScale = Mathf.Clamp (nowScale, 0.01f, maxAnimationLocalScale);
			} else if(animationSavePosition != null) {
				nowPosition = animationSavePosition.position;
			}

			// Phase one lasts x seconds: scale to the target, tilt by the first rotation and move
			// to the start point. SetUpdate(true) runs every tween here on unscaled time.
			animationRoot.DOScale (nowScale, saveAnimationDurationVector.x).SetUpdate (true);
			animationRoot.DORotate (Vector3.forward * saveAnimationRotationValueVector.x, saveAnimationDurationVector.x, RotateMode.LocalAxisAdd).SetUpdate(true);
			animationRoot.DOMove (animationSaveInitPosition.position, saveAnimationDurationVector.x).SetUpdate(true);

			// Phase two starts 0.2 s after phase one ends, at 0.6 s with the defaults. The move
			// and the shrink to an eighth take z = 0.75 s and the -45 spin takes y = 0.25 s. The
			// -405 spin fills the last 0.5 s from 0.85 s, so its completion at 1.35 s, which calls
			// EndAnimation(true), matches the end of the move.
			float nextDelayTime = saveAnimationDurationVector.x + 0.2f;
			animationRoot.DOMove (	nowPosition,	saveAnimationDurationVector.z
				).SetUpdate(true).SetDelay (nextDelayTime).SetEase (saveMoveTweenType);
			animationRoot.DOScale (  nowScale / 8,	saveAnimationDurationVector.z
				).SetUpdate(true).SetDelay (nextDelayTime).SetEase(saveMoveTweenType);
			animationRoot.DORotate (Vector3.forward * saveAnimationRotationValueVector.y
				, saveAnimationDurationVector.y, RotateMode.LocalAxisAdd).SetDelay (nextDelayTime + 0.0f
				).SetUpdate (true).SetEase (saveMoveTweenType);
			animationRoot.DORotate (Vector3.forward * saveAnimationRotationValueVector.z
				, saveAnimationDurationVector.z - saveAnimationDurationVector.y, RotateMode.LocalAxisAdd).SetDelay (nextDelayTime + saveAnimationDurationVector.y
					).SetUpdate (true).OnComplete (()=>{
						EndAnimation(true);
					}).SetEase(saveMoveTweenType);
			
			HideBgAndButtons();
		}
		private void HideBgAndButtons(){
			// The mask fades over a quarter of autoHideShowDuration, 0.5 s with the default 2.0.
			bgMask.DOFade (0, autoHideShowDuration * 1.0f / 4).SetUpdate(true);
			for (int i = 0; i < buttons.Length; i++) {
				if (buttons [i] != null) {
					buttons [i].gameObject.SetActive (false);
				}
			}
		}
		public void BeginHideAnimation(bool saveFlag = false){
			animationRoot.DOMove (animationHidePosition.position, autoHideShowDuration * 0.5f).SetUpdate (true).OnComplete (()=>{
				EndAnimation(saveFlag);
			});
			HideBgAndButtons();
		}
		public void EndAnimation(bool addElementFlag){
			Debug.Log ("EndShowAnimation");
			// The screenshot is counted on the browser button only when saved; then the preview
			// hides without a tween and everything the animations changed is reset.
			if (addElementFlag) {
				MobileScreenshotBrowerButton.AddElementCount(1);
			}

			Hide(true);
			for (int i = 0; i < buttons.Length; i++) {
				if (buttons [i] != null) {
					buttons [i].gameObject.SetActive (true);
				}
			}
			bgMask.color = initBgMaskColor;
			animationRoot.localPosition = initLocalPosition;
			animationRoot.localScale = Vector3.one;
			animationRoot.localRotation = Quaternion.identity;
		}
		#endregion
	}
}
