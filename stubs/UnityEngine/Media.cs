// Stand-in for the engine's audio and animation: plain state (isPlaying after Play, the state name
// after Play or CrossFade and the normalized time Play starts it at, the IK goals and hints set).
using System.Collections.Generic;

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

        /// <summary>
        /// Nothing ends playback here: isPlaying stays true until Stop, whereas Unity clears it
        /// once a clip that does not loop has finished.
        /// </summary>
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

        public float normalizedTime { get; private set; }

        public void Play(string stateName) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; this.normalizedTime = normalizedTime; }
        /// <summary>
        /// Nothing is blended here: the state switches at once and transitionDuration is ignored.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }

        // The IK pass's goals and hints, as the last calls set them.
        public readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        public readonly Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
        public readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        public readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        public readonly Dictionary<AvatarIKHint, float> ikHintPositionWeights = new Dictionary<AvatarIKHint, float>();
        public readonly Dictionary<AvatarIKHint, Vector3> ikHintPositions = new Dictionary<AvatarIKHint, Vector3>();

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[goal] = goalRotation; }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { ikHintPositionWeights[hint] = value; }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { ikHintPositions[hint] = hintPosition; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = state }; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        /// <summary>
        /// This matches only the exact string last given to Play or CrossFade, so a layer-qualified
        /// name such as "Base Layer.Run" does not match here, unlike Unity.
        /// </summary>
        public bool IsName(string name) { return this.name == name; }
    }
}
