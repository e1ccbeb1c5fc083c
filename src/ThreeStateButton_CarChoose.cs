/*
 * Button that cycles through three states on each click, showing the sprite of the matching
 * ButttonStates entry on its own Image.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class ThreeStateButton_CarChoose : MonoBehaviour 
{
	private int nowStateNumber;
    
    public int nowButtonStateNumber
    {
        get { return this.nowStateNumber; }
    }

	private ButttonState nowButttonState;

	public ButttonState[] ButttonStates;

	public Button button;

	[System.Serializable]
	public class ButttonState
	{
		public int nowState;
		public Sprite choosedImage;
	}

	public void Start () 
    {	
        button.onClick.AddListener(() => this.OnButtonClick());
        this.SetButtonView();
	}

	public void OnButtonClick()
	{
		// 0 goes to 1, 1 to 2, 2 back to 0; any out-of-range value restarts at 0.
		if (nowStateNumber < 3 && nowStateNumber > -1 )
		{
            
			nowStateNumber += 1;
			if (nowStateNumber >= 3 || nowStateNumber <= -1 )
			{
				nowStateNumber = 0;
			}
		}
		else
		{
			nowStateNumber = 0;
		}
		this.SetButtonView();
	}

	public void SetButtonView()
	{
		// Needs at least three entries, since the index reaches 2.
		nowButttonState = ButttonStates[nowStateNumber];
	
		GetComponent<Image>().sprite = nowButttonState.choosedImage;
	}
}
