/*
 * Activates one group of objects and deactivates the other, following the saved free-mode flag
 * read at Start; SetModeUI can be called again later to switch groups.
 */
using UnityEngine;

public class FreeModeUI : MonoBehaviour
{
    public GameObject[] freeModeUI;
    public GameObject[] nomalModeUI;

    void Start()
    {
        SetModeUI(ModeInfo.GetSington().IsInFreeMode());
    }

    public void SetModeUI(bool isFreeMode)
    {
        for (int i = 0; i < freeModeUI.Length; i++)
        {
            freeModeUI[i].gameObject.SetActive(isFreeMode);
        }

        for (int i = 0; i < nomalModeUI.Length; i++)
        {
            nomalModeUI[i].SetActive(!isFreeMode);
        }

    }

}
