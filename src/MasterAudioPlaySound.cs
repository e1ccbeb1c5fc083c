/*
 * Plays the MasterAudio sound group named by audioGroupName, for use from UI events.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MasterAudioPlaySound : MonoBehaviour
{
    public string audioGroupName;

    public void PlaySound()
    {
        MasterAudio.PlaySound(audioGroupName);
    }
}
