/*
 * Plays the Help tween on enable and changes to Cover on back.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour {

    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }
}
