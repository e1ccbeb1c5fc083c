/*
 * Switches between two tip tweens every 4 seconds, with each method scheduling the other. The
 * first tip shown is picked at random.
 */
using UnityEngine;

public class TipCtrl : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// Random.Range(0,100) returns 0 to 99, so Tip1 starts first 49 times in 100.
		if(Random.Range(0,100) > 50)
		{
			ShowTip1();
		}
		else
		{
			ShowTip2();
		}
	}
	void ShowTip1()
    {
		UITween.HideTween("Tip2");
		UITween.ShowTween("Tip1");
		Invoke("ShowTip2",4f);
    }
    void ShowTip2()
    {
		UITween.HideTween("Tip1");
		UITween.ShowTween("Tip2");
		Invoke("ShowTip1",4f);
    }
}
