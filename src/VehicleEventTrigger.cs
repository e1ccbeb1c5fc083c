/*
 * Fires UnityEvents when colliders on selected layers enter or leave this object's trigger, but
 * only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
public class VehicleEventTrigger : MonoBehaviour {
	public LayerMask triggerLayers;

	public UnityEvent triggerEnterEvent = new UnityEvent();
	public UnityEvent triggerExitEvent = new UnityEvent();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other){
		OnTriggerDeal (other, triggerEnterEvent);
	}
	public void OnTriggerExit(Collider other){
		OnTriggerDeal (other, triggerExitEvent);
	}

	public void OnTriggerDeal(Collider other,UnityEvent targetEvent){
		if (IsInLayerMask( other.gameObject,triggerLayers) && enabled) {
			if(targetEvent != null){
				targetEvent.Invoke();
			}
		}

	}

	bool IsInLayerMask(GameObject obj, LayerMask layerMask)  
	{  
		// Layer n maps to bit 1 << n; e.g. layer 8 is 256, and the object matches when that bit is
		// set in the mask.
		int objBit = 1 << obj.layer;  
		return (layerMask.value & objBit) > 0;  
	} 
}
