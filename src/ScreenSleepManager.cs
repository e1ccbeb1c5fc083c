/*
 * Keeps the device screen awake while the app has focus, and hands sleep back to the system
 * setting on pause, focus loss and quit. One instance persists across scene loads, and each
 * serialized flag gates one of the two directions.
 */
using UnityEngine;

public class ScreenSleepManager : MonoBehaviour
{
    [SerializeField]
    private bool disableScreenSleepWhenFocuson = true;
    [SerializeField]
    private bool enableScreenSlepWhenQuit = true;
    private static ScreenSleepManager _instance = null;
    /// <summary>
    /// Runs when the component is added or reset in the editor, naming its GameObject after the
    /// type.
    /// </summary>
    private void Reset()
    {
        gameObject.name = typeof(ScreenSleepManager).ToString();
    }
    private void Start()
    {
        // A later copy, such as one in a reloaded scene, destroys its whole GameObject, so only
        // the first instance stays.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            SetScreenNeverSleep();
        }
        else
        {
            SetScreenSleepWithSystemSetting();
        }
        Debug.Log("OnApplicationPause : " + pauseStatus + " Sleep Time Out " + Screen.sleepTimeout);
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            SetScreenNeverSleep();
        }
        else
        {
            SetScreenSleepWithSystemSetting();
        }

        Debug.Log("OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout);
    }
    private void OnApplicationQuit()
    {
        SetScreenSleepWithSystemSetting();
        Debug.Log("OnApplicationQuit :  Sleep Time Out " + Screen.sleepTimeout);
    }
    public void SetScreenNeverSleep()
    {
        if (disableScreenSleepWhenFocuson)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

    }

    public void SetScreenSleepWithSystemSetting()
    {
        // This flag gates every return to the system setting, from pause and focus loss as well as
        // from quit.
        if (enableScreenSlepWhenQuit)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

    }
}
