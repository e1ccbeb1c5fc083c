/*
 * Saves screenshots to a per-product folder and opens them in a paging viewer. A capture renders
 * either a list of cameras into a temporary RenderTexture or the whole screen at end of frame,
 * then scales it, stamps a logo and writes it to a file named after the current time. Each capture
 * also starts a cooldown, so a second request inside limitDuration seconds is dropped. Show
 * re-reads the folder, newest name first, keeps dataList in step with the files and hands the list
 * to the scroll view. The time scale is set to 0 while a capture preview or the viewer is up, and
 * Hide sets it back to 1.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace MobileScreenshot
{
	public class MobileScreenshotManager : MonoBehaviour
	{
        #region Singleton

        /// <summary>
        /// Cached singleton. It is filled from the scene first, and from a Resources prefab only
        /// when no instance exists.
        /// </summary>
        private static MobileScreenshotManager _instance;
        
        public static MobileScreenshotManager Instance()
        {
            if (_instance == null)
            {
                _instance = (MobileScreenshotManager)FindObjectOfType(typeof(MobileScreenshotManager));
            }
            if (_instance == null)
            {
                // The prefab's Awake already runs Init during Instantiate. The initFlag guard
                // makes this second call do nothing.
                _instance = (Instantiate(Resources.Load("MobileScreenshotManager")) as GameObject).GetComponent<MobileScreenshotManager>();
                _instance.Init();
            }
            return _instance;
        }

        #endregion

        public MobileScreenshotAutoShow      screenshotAutoShow;
        public float                         screenshotLogoAlpha = 1f;
        public TextAnchor                    screenshotLogotAnchor = TextAnchor.LowerRight;
        public bool                          addLogo = true;
        public bool                          limitScreenshotSize = true;
        public Vector2                       screenshotTargetSize = new Vector2(1920f, 1080f);
        public Texture2D                     screenshotLogo;
        public List<string>                  screenshotFilePathList = new List<string>();
        /// <summary>
        /// Not read anywhere in this class. The scroll view keeps its own field with the same name,
        /// and that one is the one that takes effect.
        /// </summary>
        private int                          preLoadDataLimit = -1;
        public List<ScreenshotData>          dataList = new List<ScreenshotData>();
        public MobileScreenshotScrollView  scrollViewCanvas;
        [SerializeField]
        private ScreenshotData               currnetScreenshotData = new ScreenshotData();

        public string                        pictureFormat = "jpg";
        private float                        limitLeft;
        private float                        limitDuration = 1f;
        private bool                         initFlag;
        public Action<ScreenshotData>        getScreenshotCallbackAction;

		public void Init()
		{
		    if (!initFlag)
		    {
                initFlag = true;
                scrollViewCanvas.gameObject.SetActive(false);
                screenshotAutoShow.gameObject.SetActive(false);
                // Runs once, so the target size is fitted to the screen a single time and never
                // refitted on later calls.
                screenshotTargetSize = TextureUtility.GetFitScreenshotSize(screenshotTargetSize);
            }
        }

        public void Awake()
        {
            Init();
        }

        public void Reset()
        {
            // Unity calls Reset when the component is added in the editor. The object is then
            // named after the type with no namespace, which is the same name Instance loads from
            // Resources.
            gameObject.name = GetShortTypeName<MobileScreenshotManager>();
        }

	    private void Update()
		{
            // Cooldown started by GetScreenshot. It counts down with unscaled time, so it keeps
            // running even when the time scale has been set to 0. Any value of 0 or less means a
            // new capture is allowed.
            if (limitLeft > 0)
	        {
	            limitLeft -= Time.unscaledDeltaTime;
                if (limitLeft <= 0)
                {
                    limitLeft = -1;
                }
            }
		}

	    public void Show(int index = 0)
	    {
            MobileScreenshotBrowerButton.ClearElementCount();
	        screenshotFilePathList = LoadScreenshotPaths();
            // The list is only resynced when the counts differ. Entries whose file is gone are
            // disposed and removed first. New paths are then inserted wherever the sorted order
            // disagrees. Example: files [C,B,A] and data [B,A]; at i=0, C is not B, so C is
            // inserted, giving [C,B,A].
            if (screenshotFilePathList.Count != dataList.Count)
	        {
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (!screenshotFilePathList.Contains(dataList[i].path))
                    {
                        dataList[i].Dispose();
                        dataList.RemoveAt(i);
                        // The removal shifts the next item into slot i, so the index steps back to
                        // check that slot again.
                        i--;
                    }
                }
	            for (int i = 0; i < screenshotFilePathList.Count; i++)
	            {
	                if (i >= dataList.Count || screenshotFilePathList[i] != dataList[i].path)
	                {
	                    dataList.Insert(i,new ScreenshotData(screenshotFilePathList[i]));
	                }
	            }
	        }
            scrollViewCanvas.Load(dataList,index);
	        scrollViewCanvas.gameObject.SetActive(true);
        }

	    private void CheckAutoShowScreenshotElement(ScreenshotData data)
	    {
	        if (screenshotAutoShow != null)
	        {
	            screenshotAutoShow.ShowWithCheck(data);
	        }
	    }

	    /// <summary>
	    /// Checks whether any preload element holds this exact data object, compared by reference.
	    /// </summary>
	    public bool CheckPreloadScreenshotFlag(List<MobileScreenshotElement> preloadList,ScreenshotData data)
	    {
	        bool result = false;
	        for (int i = 0; i < preloadList.Count; i++)
	        {
	            if (preloadList[i].data == data)
	            {
	                result = true;
	                break;
	            }
	        }
	        return result;
	    }

	    public void Hide()
	    {
	        scrollViewCanvas.gameObject.SetActive(false);
	        // The time scale is restored only when the viewer was the one allowed to pause it.
	        if (scrollViewCanvas.setTimeScale)
	        {
	            TimeManager.scale = 1;
	        }
        }

		static string GetFullFileName(string formatStr = "")
		{
		    DateTime dt = System.DateTime.Now;
            string FilePath = GetScreenshotFolder();
		    string formatFlag = "png";
		    // An empty value or "jpg" gives ".jpg". Every other value, including "png", gives
		    // ".png".
		    if (string.IsNullOrEmpty(formatStr) || formatStr == "jpg")
		    {
		        formatFlag = "jpg";
            }
		    if (!formatFlag.StartsWith("."))
		    {
		        formatFlag = "." + formatFlag;
		    }

            // The name is year, month, day, hour, minute and second as zero-padded digits.
            // Descending ordinal order therefore puts the newest file first in
            // LoadScreenshotPaths.
            FilePath += string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, formatFlag);
            return FilePath;
		}

		private static string GetScreenshotFolder()
		{
		    string path = Application.persistentDataPath;
		    // On Android, persistentDataPath is cut just before its "Android" segment and
		    // "Pictures/Screenshots" is added, so root/Android/data/x becomes
		    // root/Pictures/Screenshots. Other platforms use persistentDataPath as it is.
		    if (Application.platform == RuntimePlatform.Android)
		    {
		        int index = path.IndexOf("Android");
		        path = path.Substring(0, index);
		        path = path + "Pictures" + FolderSeparatedStr(path) + "Screenshots";
            }
            if (!path.EndsWith(FolderSeparatedStr(path)))
            {
                path += FolderSeparatedStr(path);
            }
            // Every product gets its own subfolder, which always ends with a separator so a file
            // name can be appended directly.
            path = path + Application.productName + FolderSeparatedStr(path);
            return path;
        }

		public ScreenshotData GetScreenshot(Camera targetCamera)
		{
		    if (targetCamera == null)
		    {
		        return null;
		    }
            List<Camera> cameraList = new List<Camera>();
            cameraList.Add(targetCamera);
            return GetScreenshot(cameraList);
        }

		public ScreenshotData GetScreenshot(List<Camera> targetCameraList)
		{
		    // Inside the cooldown the call returns null and captures nothing.
		    if (limitLeft > 0)
		    {
		        return null;
		    }
            limitLeft = limitDuration;
            // The cameras render right away, inside this call, so the result is returned
            // synchronously, unlike the callback overload below.
            currnetScreenshotData = CaptureCameraScreenshot(targetCameraList, GetFullFileName(pictureFormat));
		    CheckAutoShowScreenshotElement(currnetScreenshotData);
		    if (screenshotAutoShow.setTimeScale)
		    {
		        TimeManager.scale = 0f;
		    }
            return currnetScreenshotData;
        }

	    /// <summary>
	    /// Asynchronous capture of the whole screen. The callback is kept in a field and called
	    /// from GetScreenshotResult once the coroutine has saved the file. A call made during the
	    /// cooldown returns without starting a capture or calling the callback.
	    /// </summary>
	    public void GetScreenshot(Action<ScreenshotData> callback = null)
		{
		    if (limitLeft > 0)
		    {
		        return;
		    }
            limitLeft = limitDuration;
            getScreenshotCallbackAction = callback;
            if (screenshotAutoShow.setTimeScale)
            {
                TimeManager.scale = 0f;
            }
            StartCoroutine(RenderScreenToTexture(GetScreenshotResult));
		}

	    private void GetScreenshotResult(ScreenshotData data)
	    {
	        CheckAutoShowScreenshotElement(data);
            if (getScreenshotCallbackAction != null)
	        {
	            getScreenshotCallbackAction(data);
	        }
	    }

        public IEnumerator RenderScreenToTexture(Action<ScreenshotData> callback)
		{
			// ReadPixels from the screen must wait until the frame, including UI, has finished
			// rendering. Reading earlier would return an incomplete image.
			yield return new WaitForEndOfFrame();
			Rect mRect = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
			Texture2D mTexture = TextureUtility.CreateTexture((int)mRect.width,(int)mRect.height, TextureFormat.RGB24, false);
			mTexture.ReadPixels(mRect, 0, 0);
			mTexture.Apply();
			currnetScreenshotData = TextureToFile(DealScreenShot(mTexture), GetFullFileName(pictureFormat));
		    if (callback != null)
		    {
		        callback(currnetScreenshotData);
            }
		}

	    private ScreenshotData CaptureCameraScreenshot(List<Camera> cameraList, string path)
        {
            return CaptureCameraScreenshot(cameraList, Screen.width, Screen.height, path);
        }

		/// <summary>
		/// The cameras render in list order into one shared RenderTexture, so later cameras draw on
		/// top of earlier ones.
		/// </summary>
		private ScreenshotData CaptureCameraScreenshot(List<Camera> cameraList, int width, int height, string path)
		{
			Rect imageRect = new Rect(0f, 0f, (float)width, (float)height);
			RenderTexture renderTexture = new RenderTexture((int)imageRect.width, (int)imageRect.height, 24);
			for (int i = 0; i < cameraList.Count; i++)
			{
				cameraList[i].targetTexture = renderTexture;
			    cameraList[i].Render();
            }
            // ReadPixels reads from RenderTexture.active, so the active texture has to be set
            // before the read and cleared after it.
            RenderTexture.active = renderTexture;
            Texture2D texture2D = TextureUtility.CreateTexture((int)imageRect.width, (int)imageRect.height, TextureFormat.RGB24, false);
			texture2D.ReadPixels(imageRect, 0, 0);
			texture2D.Apply();

		    for (int i = 0; i < cameraList.Count; i++)
		    {
		        // Detaching the target texture sends the cameras back to rendering to the screen.
		        cameraList[i].targetTexture = null;
		    }
            RenderTexture.active = null;

            // Destroy cannot be used outside play mode, so the editor path uses DestroyImmediate.
            if (Application.isPlaying)
		    {
		        Destroy(renderTexture);
		    }
		    else
		    {
		        DestroyImmediate(renderTexture);
		    }
            return TextureToFile(DealScreenShot(texture2D), path);
        }

		public Texture2D DealScreenShot(Texture2D source)
		{
			// The image is scaled before the logo is added, so the logo is composited at the final
			// output size.
			if(limitScreenshotSize)
			{
				source = TextureUtility.ScaleTexture(source, (int)screenshotTargetSize.x, (int)screenshotTargetSize.y);
			}

			if(addLogo)
			{
			    source = TextureUtility.CombineTexture(source, screenshotLogo, screenshotLogotAnchor, screenshotLogoAlpha);
            }

			return source;
		}

		static List<string> LoadScreenshotPaths()
		{
		    List<string> paths = new List<string>();
			DirectoryInfo dir = null;
			List<FileInfo> fileInfos = new List<FileInfo>();
			try
			{
				string FilePath = GetScreenshotFolder();
				// The folder is created if missing, so a first Show finds an empty list instead of
				// an error. Any exception is logged and gives an empty list.
				if(!Directory.Exists(FilePath))
				{
					Directory.CreateDirectory(FilePath);
				}
				dir = new DirectoryInfo(FilePath);
				FileInfo[] files = dir.GetFiles();
				if(files != null && files.Length > 0)
				{
					fileInfos.AddRange(files);
				}
			}
			catch(Exception e)
			{
				Debug.LogError("Search screenshots path error :" + e.Message);
			}
			for (int i = 0; i < fileInfos.Count; i++)
			{
			    paths.Add(fileInfos[i].FullName);
			}
			paths.Sort((a, b) =>
			{
			    return -string.CompareOrdinal(a, b);
			});
		    return paths;
		}

	    private static ScreenshotData TextureToFile(Texture2D tex, string path)
	    {
	        ScreenshotData data = new ScreenshotData();
	        if (!string.IsNullOrEmpty(path))
			{
				try
				{
				    byte[] pictureData = null;
				    // Chooses PNG when the path contains "png", otherwise JPG at quality 100.
				    if (path.Contains("png"))
				    {
				        pictureData = tex.EncodeToPNG();
				    }
				    else
				    {
				        pictureData = tex.EncodeToJPG(100);
				    }
				    // Compression happens only after encoding, so the saved file comes from the
				    // uncompressed pixels. The texture kept in data is the compressed one.
				    tex.Compress(false);
				    tex.Apply();
                    // The folder is the path up to the last separator, as picked by
                    // FolderSeparatedStr.
                    string folderPath = path.Substring(0,path.LastIndexOf(FolderSeparatedStr(path)));
					if(!Directory.Exists(folderPath))
					{
						Directory.CreateDirectory(folderPath);
					}
					File.WriteAllBytes(path, pictureData);
					Debug.Log("Save Screenshot " + path);
				    data.path = path;
				    data.tex = tex;
				}
				catch (Exception e)
				{
					Debug.LogError(e.Message);
				}
			}
			else
			{
				Debug.Log("invalid file path");
			}
            // On an empty path or a failed write, data is returned without path and tex assigned.
            return data;
	    }

        public static string FolderSeparatedStr(string path = "")
        {
            // An empty argument falls back to persistentDataPath. Any "/" in the path selects "/",
            // otherwise a backslash is used.
            if (string.IsNullOrEmpty(path))
            {
                path = Application.persistentDataPath;
            }
            if (path.LastIndexOf("/") != -1)
            {
                return "/";
            }
            else
            {
                return "\\";
            }
        }

        public static string GetShortTypeName<T>()
        {
            string name = typeof(T).ToString();
            // Keeps only the text after the last dot. Example:
            // "MobileScreenshot.MobileScreenshotScrollView" becomes "MobileScreenshotScrollView".
            if (name.LastIndexOf(".") != -1)
            {
                name = name.Substring(name.LastIndexOf(".") + 1);
            }
            return name;
        }

        public static Vector2 GetFitScreenSize(Vector2 initSize)
        {
            Vector2 fixedSize = new Vector2(Screen.width, Screen.height);
            // Scales both screen sides by one factor so the width fits initSize.x. Example: a
            // 2560x1440 screen with x=1920 is divided by 1.333 and gives 1920x1080. A narrower
            // screen is returned unchanged.
            if (Screen.width > initSize.x)
            {
                fixedSize /= (Screen.width / initSize.x);
            }
            return fixedSize;
        }

	    /// <summary>
	    /// 删除所有截图文件
	    /// </summary>
	    public void ClearAllScreenshots()
	    {
	        List<string> paths = LoadScreenshotPaths();
	        // One try surrounds the whole loop, so the first failing delete stops the remaining
	        // deletes.
	        try
	        {
	            for (int i = 0; i < paths.Count; i++)
	            {
	                File.Delete(paths[i]);
	            }
	        }
	        catch (Exception e)
	        {
	            Debug.LogError("Clear Screenshot Error : " + e.Message);
	        }
	        if (scrollViewCanvas.gameObject.activeSelf)
	        {
	            for (int i = 0; i < dataList.Count; i++)
	            {
	                dataList[i].Dispose();
	            }
	            dataList.Clear();
	            // An open viewer is reloaded with the now empty list. Passing -1 keeps its current
	            // position.
	            scrollViewCanvas.Load(dataList, -1);
	        }
            MobileScreenshotBrowerButton.ClearElementCount();
        }

    }
}
