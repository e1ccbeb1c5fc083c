// Stand-in for the engine's Time, Input, Screen, Application (its data folder on this machine), PlayerPrefs (in memory), Resources
// (registered prefabs, then the files under src/Resources), TextAsset and Debug (kept in Engine.Logs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeField, unscaledField;
        internal static float deltaField, unscaledDeltaField;
        internal static bool inFixedUpdate;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }

        /// <summary>Scaled seconds of the current frame; in FixedUpdate the fixed step.</summary>
        public static float deltaTime { get { return inFixedUpdate ? fixedDeltaTime : deltaField; } }
        public static float time { get { return (float)timeField; } }
        public static float unscaledDeltaTime { get { return unscaledDeltaField; } }
        public static float unscaledTime { get { return (float)unscaledField; } }
        public static float realtimeSinceStartup { get { return (float)unscaledField; } }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, C = 99, V = 118, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; internal set; }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in held) if (!heldLastFrame.Contains(k)) down.Add(k);
            foreach (KeyCode k in heldLastFrame) if (!held.Contains(k)) up.Add(k);
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Clear()
        {
            held.Clear();
            heldLastFrame.Clear();
            down.Clear();
            up.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>A phone's screen in landscape; it shows nothing. SetResolution sets its size.</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// The refresh rate is fixed at 60 and the size follows Screen.width and Screen.height.
        /// Unity reports the display's own mode.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// A fixed name in this stub; Unity returns the product name set in the project's player
        /// settings.
        /// </summary>
        public static string productName { get { return "Game"; } }
        /// <summary>
        /// Always LinuxPlayer, whatever machine this runs on; Unity reports the platform the player
        /// was built for.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>The game's folder for saved files on this machine; Engine.Reset points it at a fresh temporary folder.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);

        /// <summary>
        /// Only writes a log line; Unity closes the running player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }

        /// <summary>Loads the scene at the end of the frame, as the engine does.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>A prefab registered for the path, else a text file under the resources folder, else null.</summary>
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(Engine.ResourcesPath, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object found = Load(path);
            if (found is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return found as T;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Engine.AddLog(LogType.Log, message); }
        public static void LogWarning(object message) { Engine.AddLog(LogType.Warning, message); }
        public static void LogError(object message) { Engine.AddLog(LogType.Error, message); }
        public static void LogException(Exception exception) { Engine.AddLog(LogType.Exception, exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
