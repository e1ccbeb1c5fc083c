/*
 * Shows a level's star countdown. Start displays the three-star limit g3st as mm:ss and, after 0.5
 * s, starts a once-per-second check. Each time the rule's time falls below a limit, the label
 * moves to the next lower limit and that star's tween plays. showStarFlag makes each tween play
 * only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class ShowUIStarsContr : MonoBehaviour {

	public CarParkGameRule carParkGameRule;

	public RectTransform startPoint;
	public RectTransform endPoint;

	public float totalTime;

	public Image[] Stars;

	public Image timeFillImage;
	
    public Text StarText;

    public ImageSlot _StarText;

    public bool _enable = true;

    public bool[] showStarFlag = new bool[]{true,true,true};

	public void Start () 
    {
        totalTime = Main.Sington().GetNowLevelData(carParkGameRule.level).Time;
        StarText.text = Main.Sington().GetNowLevelData(carParkGameRule.level).g3st.ToString();
        _FreashTime(Main.Sington().GetNowLevelData(carParkGameRule.level).g3st, StarText);
		// The delayed start is skipped if the object is inactive, because a coroutine cannot be
		// started on an inactive GameObject.
		DOVirtual.DelayedCall(0.5f, delegate{
			if(gameObject.activeSelf){
				StartCoroutine("DOUpdate");
			}
		});
	}
	
	/// <summary>
	/// Each run starts a fresh copy of itself by name, giving a one-second loop that
	/// StopCoroutine("DOUpdate") can end.
	/// </summary>
	IEnumerator DOUpdate(){
		FreshTime();
		yield return new WaitForSeconds(1);
		StartCoroutine("DOUpdate");
	}

	public void FreshTime()
    {
		// The three checks are not chained with else, so a large drop within one tick can pass
		// several limits, play several tweens together and leave the label at g1st.
		if(carParkGameRule.time < Main.Sington().GetNowLevelData(carParkGameRule.level).g3st && showStarFlag[2])
        {
            _FreashTime(Main.Sington().GetNowLevelData(carParkGameRule.level).g2st, StarText);
            UITween.ShowTween("ShowStar3");

            showStarFlag[2] = false;
        }
        if (carParkGameRule.time < Main.Sington().GetNowLevelData(carParkGameRule.level).g2st && showStarFlag[1])
        {
            _FreashTime(Main.Sington().GetNowLevelData(carParkGameRule.level).g1st, StarText);
            UITween.ShowTween("ShowStar2");

            showStarFlag[1] = false;
        } 
        if(carParkGameRule.time < Main.Sington().GetNowLevelData(carParkGameRule.level).g1st && showStarFlag[0])
        {
            UITween.ShowTween("ShowStar1");

            showStarFlag[0] = false;
        }        
    }

    void _FreashTime(float time, Text text)
    {
        // E.g. 125.7 s gives min 2 and second 5, shown as "02:05".
        int min = (int)(time / 60.0f);
        int second = (int)(time - min * 60);
        text.text = min.ToString("00") + ":" + second.ToString("00");
    }
}
