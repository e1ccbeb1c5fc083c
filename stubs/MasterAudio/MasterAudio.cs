// Stand-in for MasterAudio (DarkTonic.MasterAudio), an audio device: sounds are only logged; the
// persistent volumes are kept in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType, float volumePercentage = 1f) { Debug.Log("MasterAudio: play " + sType); }
        public static void StopAllOfSound(string sType) { Debug.Log("MasterAudio: stop " + sType); }
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume { get { return PlayerPrefs.GetFloat("MA_MixerVolume", 1f); } set { PlayerPrefs.SetFloat("MA_MixerVolume", value); } }
        public static float MusicVolume { get { return PlayerPrefs.GetFloat("MA_MusicVolume", 1f); } set { PlayerPrefs.SetFloat("MA_MusicVolume", value); } }
    }
}
