/*
 * Tutorial slider that drives a gameplay slider. Start picks the crank or shovel slider by name
 * match, copies its value, and moves 0.01 off requireValue so the event does not fire at once.
 * Each frame after that it pushes its value to that slider and invokes targetEvent while the value
 * equals requireValue exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TipSlider : MonoBehaviour
{
	public Tip targetTip;

	public Slider currentSlier;

	public Slider targetSlider;

	public float requireValue;

	public UnityEvent targetEvent = new UnityEvent();

	void Start()
	{
		if(currentSlier.name == CarParkGameRule.single.uiCtrl.crankSlider.name)
		{
			targetSlider = CarParkGameRule.single.uiCtrl.crankSlider;
		}else
		{
			targetSlider = CarParkGameRule.single.uiCtrl.shovelSlider;
		}
		currentSlier.value = targetSlider.value;
		// The 0.01 nudge goes upward from 0 and downward otherwise, keeping the value inside the
		// slider's range.
		if(currentSlier.value == requireValue)
		{
			if(requireValue == 0)
			{
				currentSlier.value += 0.01f;
			}else
			{
				currentSlier.value -= 0.01f;
			}
		}
	}

	void Update()
	{
		targetSlider.value = currentSlier.value;
		// Exact float equality; the event fires on every frame the value stays there, not just
		// once.
		if(currentSlier.value == requireValue)
		{
			if(targetEvent != null)
			{
				targetEvent.Invoke();
			}
		}else
		{

		}
	}
}
