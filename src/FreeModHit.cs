/*
 * Shows queued hint messages one at a time. Any code can call ShowHit to add a message to the
 * static queue. The component polls that queue, shows the first entry for its duration, and hides
 * it. After half a second more, it removes that entry so the next one can show.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FreeModHit : MonoBehaviour
{
    private static List<string> showinfos = new List<string>();
    private static List<float> showtime = new List<float>();
    private float nowtime;
    public string info;
    UITween showanim;
    bool isShowing = false;
    Text showtext;
    public static void ShowHit(string info, float duration = 2)
    {
        // A message that is already queued is ignored, so its duration is not added again.
        if (!showinfos.Contains(info))
        {
            showinfos.Add(info);
            showtime.Add(duration);
        }
        else
        { 
        
        }
    }
	// Use this for initialization
	void Start () 
    {
        showanim = GetComponent<UITween>();
        showtext = GetComponentInChildren<Text>();
	}
	
    void FixedUpdate()
    {
        // The queue is checked only on frames whose count is a multiple of 5, and only while
        // nothing is on screen.
        if(Time.frameCount % 5 == 0 && !isShowing  && showinfos.Count > 0)
        {
            StartShowHit();
        }
    }
    void StartShowHit()
    {
        isShowing = true;
        info = showinfos[0];
        nowtime = showtime[0];
        showtext.text = info;
        showanim.Show();
        // The message stays visible for the queued duration, e.g. 2 seconds. HideHit then starts
        // the hide tween.
        Invoke("HideHit", nowtime);
    }
    void HideHit()
    {
        showanim.Hide();
        // The 0.5 second delay lets the hide animation finish before isShowing clears and the next
        // message can start.
        Invoke("RecoverHit", 0.5f);
    }
    void RecoverHit()
    {
        showinfos.Remove(showinfos[0]);
        showtime.Remove(showtime[0]);
        isShowing = false;
    }
}
