/*
 * Plays a pop animation on the listed transforms. Each play snaps one transform to half its
 * starting scale and tweens it back with an elastic ease. Start saves the starting scales of the
 * first two to four entries. The list must hold at least two entries, and Play3 and Play4 need a
 * third and a fourth.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnlockAnimate : MonoBehaviour
{
	public Transform[] list;
	private Vector3 s1,s2,s3,s4;
	// Use this for initialization
	void Start ()
	{
		s1 = list[0].transform.localScale;
		s2 = list[1].transform.localScale;
		if(list.Length >= 3)
		{
			s3 = list[2].transform.localScale;
		}
		if(list.Length >= 4)
		{
			s4 = list[3].transform.localScale;
		}
	}
	public void shake()
	{
		// Entry 1 pops at once, and entry 0 follows 0.1 seconds later.
		Invoke("Play2",0);
		Invoke("Play1",0.1f);
	}
	public void tipShake()
	{
		Invoke("Play3",0.1f);
	}
    public void watchADShake()
    {
        Invoke("Play4", 0.1f);
    }
    void Play1()
	{
		// A saved scale of (1,1,1) snaps to (0.5,0.5,0.5), then bounces back to (1,1,1) over 0.5
		// seconds.
		list[0].transform.localScale = s1 * 0.5f;
		list[0].DOScale(s1,0.5f).SetEase(Ease.OutElastic);
	}
	void Play2()
	{
		list[1].transform.localScale = s2 * 0.5f;
		list[1].DOScale(s2,0.5f).SetEase(Ease.OutElastic);
	}
	void Play3()
	{
		list[2].transform.localScale = s3 * 0.5f;
		list[2].DOScale(s3,0.5f).SetEase(Ease.OutElastic);
	}
    void Play4()
    {
        list[3].transform.localScale = s4 * 0.5f;
        list[3].DOScale(s4, 0.5f).SetEase(Ease.OutElastic);
    }
}
