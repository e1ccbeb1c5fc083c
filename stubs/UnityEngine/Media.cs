// Stand-in for the engine's audio and animation: plain state (isPlaying after Play, the state name
// after Play or CrossFade).
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationClip : Object { }

    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
    }
}
