/*
 * Flips between a D and an R state on each click, swapping this object's Image sprite and setting
 * the linked AxisTouchButton's axis to +1 or -1.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;
public class DRbutton : MonoBehaviour {
	public GameObject accButton;
	public Sprite Dimage;
	public Sprite Bimage;
	public Sprite D1image;
	public Sprite B1image;
	public GameObject dr1;
	public bool isFront = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void DRclick()
	{
		// isFront starts true, so the first click moves to the R state.
		isFront = !isFront;
		if(isFront)
		{
			//如果是D键	
			GetComponent<Image>().sprite = Dimage;
			accButton.GetComponent<AxisTouchButton>().axisValue = 1;
		}	
		else
		{
		    //如果是R键
			GetComponent<Image>().sprite = D1image;			
			accButton.GetComponent<AxisTouchButton>().axisValue = -1;
		}		
	}
}
