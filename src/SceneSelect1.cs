/*
 * Scene selection page that binds each button to the scene key at the same index. It subscribes to
 * FreashInfo before posting FreashSceneChoose, so the selected tile's reply arrives and sets
 * nowButton and the info text.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine.UI;
public class SceneSelect1 : MonoBehaviour
{
    public SceneButton1 nowButton;
    public Text info;
    public List<Button> buttons;

    void Start()
    {
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        // Needs at least as many SceneData keys as buttons, or keys[i] throws.
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].GetComponent<SceneButton1>().LoadData(keys[i]);
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
    private void FreashInfo(NotificationCenter.Notification note)
    {
        nowButton = note.sender.gameObject.GetComponent<SceneButton1>();
        info.text = note.sender.gameObject.GetComponent<SceneButton1>().data.info;
    }

    /// <summary>
    /// nowButton stays null until a FreashInfo notification has arrived.
    /// </summary>
    public void Sake()
    {
        nowButton.GetComponent<UnlockAnimate>().shake();
    }
    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }
    public void OnNext()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
