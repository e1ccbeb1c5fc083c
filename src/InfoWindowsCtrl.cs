/*
 * Shows one modal dialog at a time. AddInfo destroys any dialog still open, spawns a new one from
 * the "Dialog" resource under the object named FWindow, fills in its text and chooses which
 * buttons show. The button handlers then call back by name on the target object through
 * SendMessage and destroy the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InfoWindowsCtrl : MonoBehaviour
{
    /// <summary>
    /// Holds the most recent dialog so that the next AddInfo call can destroy it before making
    /// another.
    /// </summary>
    static InfoWindowsCtrl sington;

    public Text info;
    public Transform body;
    public GameObject messTarget;
    public string messFunction;
    public string noFunction;
    public GameObject ok;
    public GameObject yes;
    public GameObject no;

    public void OnYes()
    {
        messTarget.SendMessage(messFunction);
        Destroy(gameObject);
    }
    public void OnNo()
    {
        // An empty noFunction means No just closes the dialog without sending any callback.
        if (noFunction != string.Empty)
        {
            messTarget.SendMessage(noFunction);
        }
        Destroy(gameObject);
    }
    public static void AddInfo(GameObject target, string info, string yesFunction = "", bool isTip = false, string nofunction = "")
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = (Vector2.zero);
        sington.info.text = info;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        // Buttons are hidden by scaling them to zero, not by deactivating them; a tip shows only
        // ok, and any other dialog shows yes and no.
        if (isTip)
        {
            sington.ok.transform.localScale = new Vector3(1, 1, 1);
            sington.yes.transform.localScale = new Vector3(0, 0, 0);
            sington.no.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            sington.ok.transform.localScale = new Vector3(0, 0, 0);
            sington.yes.transform.localScale = new Vector3(1, 1, 1);
            sington.no.transform.localScale = new Vector3(1, 1, 1);
        }

    }
}
