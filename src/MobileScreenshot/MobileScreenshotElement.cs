/*
 * Displays one screenshot in the browser's scroll view and holds its data record. ScreenshotData
 * keeps the file path plus a lazily loaded texture and sprite, and treats two records as equal
 * when their paths match. The element's Load relies on that equality to skip reloading the same
 * shot. An empty record is hidden by scaling the element to zero.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
	public class MobileScreenshotElement : MonoBehaviour {
		public Image image;
		public MobileScreenshotScrollView scrollView;
		public MobileScreenshotManager manager;
		public ScreenshotData data;

		private Vector3 positionVector;
		public float Width{
			get {
				return image.rectTransform.rect.size.x;
			}
		}
		public float Position {
			get {
				positionVector = transform.localPosition;
				return positionVector.x;
			}
			set {
				positionVector = transform.localPosition;
				positionVector.x = value;
				transform.localPosition = positionVector;
			}
		}
		public bool ShowedFlag(){
			// Counts as shown when the image's x lies within half its width of the scroll view's
			// show position.
			if (Mathf.Abs (image.rectTransform.position.x - scrollView.showPosition.position.x) <= (Width * 1.0f / 2)) {
				return true;
			} else {
				return false;
			}
		}

		public void Reset(){
			image = gameObject.GetComponent<Image> ();
		}

		public void Load(ScreenshotData targetData){
			if (manager == null) {
				manager = MobileScreenshotManager.Instance ();
			}
			// != compares paths through the overloaded operator, so a new record for the same file
			// reloads only when its sprite differs from the one displayed.
			if (data != targetData||(targetData!=null&&image.sprite!=targetData.sprite)) {
				data = targetData;
				ReLoad ();
			}
		}
		[ContextMenu("ReLoad")]
		public void ReLoad(){
			if (ScreenshotData.IsNullOrEmpty(data)) {
				transform.localScale = Vector3.zero;
			} else {
				transform.localScale = Vector3.one;
				image.sprite = data.Load (manager);
				image.color = Color.white;
			}
		}
		public void Clear(){
			transform.localScale = Vector3.zero;
			image.sprite = null;
		}
	}
	[System.Serializable]
	public class ScreenshotData {
		public Texture2D tex;
		public Sprite sprite;
		public string path;

		public ScreenshotData(){}
		public ScreenshotData(string filePath){
			path = filePath;
		}
		public static ScreenshotData Empty = new ScreenshotData ();

		public string shotFileName{
			get{
				// Returns the part after the last separator, e.g. a/b/c.png gives c.png when the
				// separator is a slash; with no separator it returns the whole path.
				int slashIndex = path.LastIndexOf(MobileScreenshotManager.FolderSeparatedStr(path));
				if (slashIndex != -1) {
					return path.Substring (slashIndex + 1);
				}
				return path;
			}
		}
		public Sprite Load(MobileScreenshotManager manager){
			// A cached sprite is reused only while it still wraps the cached texture.
			if (sprite != null && sprite.texture == tex) {
				return sprite;
			}
			if (string.IsNullOrEmpty (path)
				|| File.Exists (path) == false) {
				return null;
			}
			if (tex == null) {
				tex = LoadTextureByIO (path, manager.screenshotTargetSize);
			}
			if (tex != null) {
				sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f);
			}
			return sprite;
		}
		static Texture2D LoadTextureByIO(string path, Vector2 size){
			FileStream files = new FileStream (path, FileMode.Open, FileAccess.Read);
			files.Seek (0, SeekOrigin.Begin);
			byte[] bytes = new byte[files.Length];
			files.Read (bytes, 0, (int)files.Length);
			files.Close ();
			files.Dispose ();
			files = null;
			// The texture is created at the manager's target size, then LoadImage decodes the file
			// bytes and resizes it to the image's own dimensions.
			Texture2D tex = TextureUtility.CreateTexture ((int)size.x, (int)size.y, TextureFormat.RGB24, false);
			tex.LoadImage(bytes);
			return tex;
		}

		public void Dispose(){
			if (sprite != null) {
				GameObject.Destroy (sprite);
			}
			if (tex != null) {
				GameObject.Destroy (tex);
			}
		}
		#region redefine
		public override bool Equals (System.Object obj)
		{
			// If parameter is null return false.
			if (obj == null)
			{
				return false;
			}
			// If parameter is not of the same type return false.
			if (this.GetType () != obj.GetType())
			{
				return false;
			}

			// Return true if the fields match:
			ScreenshotData p = (ScreenshotData)obj;
			if(string.Compare(path, p.path)==0){
				return true;
			}
			else{
				return false;
			}
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static bool IsNullOrEmpty(ScreenshotData data){
			// Null, or a record without a path such as Empty, counts as empty.
			if (data == null || string.IsNullOrEmpty (data.path)) {
				return true;
			}
			else{
				return false;
			}
		}

		/// <summary>
		/// Null-safe: two nulls are equal and a single null is not; otherwise Equals compares the
		/// paths.
		/// </summary>
		public static bool operator !=(ScreenshotData a, ScreenshotData b)
		{
			return !object.Equals (a, b);
		}
		public static bool operator ==(ScreenshotData a, ScreenshotData b)
		{
			return object.Equals (a, b);
		}
		#endregion
	}
}
