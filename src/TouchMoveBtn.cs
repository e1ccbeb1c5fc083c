/*
 * Sets flag on a left press and clears it on release or once the pointer has moved more than 2
 * pixels horizontally from the press point. The tracking runs in Update, not in OnPointerDown.
 */
using UnityEngine;

using UnityEngine.EventSystems;




public class TouchMoveBtn : MonoBehaviour,IPointerDownHandler
{
	private Vector3 lastTouchPos;
	private bool flag;

	public void OnPointerDown(PointerEventData eventData)
	{
		
	}
	void Update()
	{
		TouchMove ();
	}
	void TouchMove()
	{
		if(Input.GetMouseButtonDown(0))
		{
			lastTouchPos = Input.mousePosition;
			flag = true;
		}

		if(flag)
		{
			Vector3 tempV3 = lastTouchPos - Input.mousePosition;
			if(tempV3.x > 2)
			{
				flag = false;
			}
			else if (tempV3.x < -2) 
			{
				flag = false;
			}
		}

		if(Input.GetMouseButtonUp(0))
		{
			flag = false;
		}	
	}
}
