// Stands in for the Unity engine: Animator, AnimatorStateInfo, AnimationClip, RuntimeAnimatorController, Animation (state only).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField] private float lengthValue;

        public float length => this.lengthValue;
    }

    public class RuntimeAnimatorController : Object
    {
        [SerializeField] private AnimationClip[] clips = new AnimationClip[0];

        public AnimationClip[] animationClips => this.clips;
    }

    public struct AnimatorStateInfo
    {
        internal float clipLength;

        public float length => this.clipLength;
    }

    // A state plays the controller's clip of the same name; the animator holds the state and the triggers set.
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController controller;
        private readonly HashSet<string> triggers = new HashSet<string>();
        private string stateName;

        public RuntimeAnimatorController runtimeAnimatorController { get => this.controller; set => this.controller = value; }

        public void Play(string stateName) => this.Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime) => this.stateName = stateName;
        public void SetTrigger(string name) => this.triggers.Add(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = this.controller?.animationClips.FirstOrDefault(c => c != null && c.name == this.stateName);
            return new AnimatorStateInfo { clipLength = clip != null ? clip.length : 0f };
        }
    }

    // Legacy animation: it plays only the clips it holds (the default clip, or one of its clips by name).
    public sealed class Animation : Behaviour
    {
        [SerializeField] private AnimationClip clip;
        [SerializeField] private AnimationClip[] clips = new AnimationClip[0];
        private AnimationClip playing;
        private float startTime;

        public bool isPlaying => this.playing != null && Time.time - this.startTime < this.playing.length;

        public bool Play() => this.Play(this.clip);
        public bool Play(string animation) => this.Play(this.clips.FirstOrDefault(c => c != null && c.name == animation));

        private bool Play(AnimationClip clip)
        {
            if (clip == null)
            {
                return false;
            }
            this.playing = clip;
            this.startTime = Time.time;
            return true;
        }
    }
}
