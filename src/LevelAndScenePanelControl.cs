/*
 * Controls one panel that other code reaches through the static instance. Show and Hide either run
 * every UITween in the array or, when the array is empty, show or hide the panel by setting its
 * scale to 1 or 0. isShow records the last call.
 */
using UnityEngine;

public class LevelAndScenePanelControl : MonoBehaviour {

    public bool isShow;
    public eeGames.Widget.UITween[] uitween;

    /// <summary>
    /// Holds null until this component's Start has run, and is overwritten by the latest instance
    /// to start.
    /// </summary>
    static LevelAndScenePanelControl _instance = null;
    public static LevelAndScenePanelControl instance
    {
        get 
        {
            return _instance;
        }
    }
    // Use this for initialization
	void Start () 
	{
        _instance = this;
        isShow = false;	
	}

    [ContextMenu("Show")]
    public void Show()
    {
        isShow = true;
        if(uitween.Length > 0)
        {
            for(int i = 0;i < uitween.Length;i++)
            {
                uitween[i].Show();
            }
        }
        else 
        {
            transform.localScale = Vector3.one;
        }
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        isShow = false;
        if (uitween.Length > 0)
        {
            for (int i = 0; i < uitween.Length; i++)
            {
                uitween[i].Hide();
            }
        }
        else 
        {
            transform.localScale = Vector3.zero;
        }
    }
}
