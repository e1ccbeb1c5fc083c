using UnityEngine;

/// <summary>
/// The loading scene's controller. LoadScene remembers the scene to go to and opens the loading scene;
/// there this component loads loadName once the loading screen has shown for waitTime.
/// </summary>
public class Loading : MonoBehaviour
{
    public static string loadName;
    public float waitTime = 1f;

    public static void LoadScene(string sceneName, string loadingSceneName)
    {
        ChangeScene.lastSceneName = Application.loadedLevelName;
        loadName = sceneName;
        Application.LoadLevel(loadingSceneName);
    }

    void Start()
    {
        Invoke("Load", waitTime);
    }

    void Load()
    {
        Application.LoadLevel(loadName);
    }
}
