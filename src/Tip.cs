/*
 * Shows a tutorial tip that pauses the game through TimeManager.scale. After readTime seconds it
 * can be dismissed, either by a click anywhere or by a button that posts clickSendMessage.
 * TipEvent pairs a name with a UnityEvent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class TipEvent
{
    public string eventName = string.Empty;
    public UnityEvent eventAction = new UnityEvent();

    public void Invoke()
    {
        if (eventAction != null)
        {
            this.eventAction.Invoke();
        }
    }
}




public class Tip : MonoBehaviour
{
    public bool readOver = false;
    public float readTime = 1;
    public string clickSendMessage;//鼠标点击的消息       
    public bool requireClickButton;//是否需要点击按钮才结束指导         
    // Use this for initialization
    void Start()
    {

        // readOver stays false for readTime seconds, which blocks both ways of closing the tip.
        DG.Tweening.DOVirtual.DelayedCall(readTime, ReadOver);
        TimeManager.scale = 0;
    }
    void ReadOver()
    {
        this.readOver = true;

    }
    // Update is called once per frame
    void Update()
    {
        // A click anywhere only closes tips that do not require the button.
        if (readOver)
            if(!requireClickButton)
        if (Input.GetMouseButtonDown(0))
        {



            FinishTip();
        }
    }

    public void FinishTip()
    {
            // Destroy takes effect at the end of the frame, so the scale reset below still runs.
            Destroy(this.gameObject);
            TimeManager.scale = 1;

       
    }
    public void OnClickSendMessage()
    {
        // An empty message leaves the tip open.
        if (readOver)
            if (clickSendMessage.Length > 0)
            {

                NotificationCenter.DefaultCenter.PostNotification(this, clickSendMessage);
                FinishTip();
            }

    }
}
