/*
 * Shows a tip after delayTime seconds and pauses the game through TimeManager.scale. It closes the
 * tip on the first left click once one more second has passed.
 */
using UnityEngine;
using DG.Tweening;


public class DelayShowTip : MonoBehaviour {
    public GameObject tip;
    public float delayTime=1;
    
    
    public bool readOver;

    public void Start()
    {
        tip.SetActive(false);
        Invoke("ShowTip", delayTime);
    }
	private void ShowTip()
    {
        // Moves the tip out of this object's hierarchy while it is shown; MissionComplete parents
        // it back.
        tip.transform.parent = transform.root.parent;
        tip.SetActive(true);
        TimeManager.scale = 0;
        // The true argument ignores time scale, so this one-second delay still runs while the game
        // is paused.
        DOVirtual.DelayedCall(1, ReadOver, true);
    }
    private void ReadOver()
    {
        readOver = true;
    }
    private void Update()
    {
        if(readOver)
        {
            if(Input.GetMouseButtonDown(0))
            {
                MissionComplete();
                readOver = false;
            }
        }
    }
	public void MissionComplete()
    {
        tip.SetActive(false);
        tip.transform.parent = transform;
        TimeManager.scale = 1;
    }
}
