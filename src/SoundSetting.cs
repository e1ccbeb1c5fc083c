/*
 * Binds the music and sound toggles to PersistentAudioSettings, where on maps to volume 1 and off
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
public class SoundSetting : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;
    // Use this for initialization
    void Start()
    {
        // Only a stored volume of exactly zero turns a toggle off; any other value leaves the
        // toggle as set in the scene.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
    }
    public void OnSound(bool ison)
    {
        if (ison)
        {
            // Any earlier partial volume is replaced by full volume.
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }
}
