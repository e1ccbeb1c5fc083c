/*
 * Keeps this object at the target's position plus a fixed offset every frame, without following
 * the target's rotation.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class weatherFollow : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;
	public AudioClip rainSoundclip;
	private AudioSource rainaudio;

	void Start ()
	{
	}

	void Update ()
	{
		transform.position = target.transform.position + offset;
	}
}
