/*
 * Adds an AudioSource holding the click clip at Start and plays it whenever a pointer is pressed
 * down on this object.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ButtonSoundOnClick : MonoBehaviour ,UnityEngine.EventSystems.IPointerDownHandler
{
	public AudioClip click;

	private AudioSource source;
	void Start ()
	{
		source = gameObject.AddComponent<AudioSource> ();
		source.clip = click;
		source.loop = false;
	}



	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		source.Play ();
	}


}
