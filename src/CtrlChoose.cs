/*
 * Stores the player's control scheme in PlayerPrefs under "CtrlType" and shows the matching UI.
 * Start reads the saved value, where -1 means nothing was saved yet; in that case it shows the
 * first-time panel and writes scheme 0. Each choice saves, marks the selected entry in yess and
 * posts "FreshCtrlType". This component also observes that notification and then enables the
 * controlTypes entry for the saved scheme.
 */
using UnityEngine;
using com.ootii.Messages;

public class CtrlChoose : MonoBehaviour
{
    public GameObject[] yess;
    public GameObject firstSetControlType;
    public GameObject hasSetControlType;
    public int nowChoose = 0;
    public GameObject[] controlTypes;
    void Start()
    {
        // Registered before Freash or Choose1 runs, so this instance receives its own first post.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");






        nowChoose = GetButtonType(-1);
        if (nowChoose == -1)
        {
            ToggleChooseControlType(true);
            Choose1();
        }
        else
        {
            ToggleChooseControlType(false);
            Freash();
        }
    }
    void ToggleChooseControlType(bool isFirstStartGame)
    {
        Debug.Log("Toggle Choose Control : " + isFirstStartGame);
        if (firstSetControlType != null)
        {
            firstSetControlType.gameObject.SetActive(isFirstStartGame);
        }
        if (hasSetControlType != null)
        {
            hasSetControlType.gameObject.SetActive(!isFirstStartGame);
        }
    }
    public static int GetButtonType(int defaultValue)
    {
        // Choose1, Choose2 and Choose3 write 0, 1 and 2 here.
        return PlayerPrefs.GetInt("CtrlType", defaultValue);
    }

    void Freash()
    {

        if (yess.Length > 0)
        {
            for (int i = 0; i < yess.Length; i++)
            {
                yess[i].SetActive(false);
            }
            // nowChoose indexes yess directly, so yess needs an entry for each scheme index that
            // can be saved.
            yess[nowChoose].SetActive(true);

        }

        NotificationCenter.DefaultCenter.PostNotification(this, "FreshCtrlType");
    }
    public void Choose1()
    {
        nowChoose = 0;
  
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;

        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose3()
    {
        nowChoose = 2;

        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void FreshCtrlType(NotificationCenter.Notification note)
    {

        // Reads the choice back from PlayerPrefs rather than from the sender, with 0 when nothing
        // is stored.
        nowChoose = CtrlChoose.GetButtonType(0);


        if (controlTypes.Length > 0)
        {
            for (int i = 0; i < controlTypes.Length; i++)
            {
                controlTypes[i].SetActive(false);

            }
            controlTypes[nowChoose].SetActive(true);
        }
    }
}
