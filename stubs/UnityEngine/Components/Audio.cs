// Stands in for the Unity engine: AudioClip, AudioSource, AudioListener and UnityEngine.Audio's mixer (state only, no sound).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] private float lengthValue;

        public float length => this.lengthValue;
    }

    // A one-shot counts as playing for the clip's length.
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioMixerGroup mixerGroup;
        private float playingUntil = float.NegativeInfinity;

        public AudioMixerGroup outputAudioMixerGroup { get => this.mixerGroup; set => this.mixerGroup = value; }
        public bool isPlaying => Time.time < this.playingUntil;

        public void PlayOneShot(AudioClip clip) => this.PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                this.playingUntil = Mathf.Max(this.playingUntil, Time.time + clip.length);
            }
        }

        public void Stop() => this.playingUntil = float.NegativeInfinity;
    }

    public sealed class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            this.parameters[name] = value;
            return true;
        }
    }

    // A group always belongs to a mixer: a blank group comes with a blank mixer of its own.
    public class AudioMixerGroup : Object
    {
        private AudioMixerGroup()
        {
            this.audioMixer = new AudioMixer { name = "AudioMixer" };
        }

        public AudioMixer audioMixer { get; }
    }
}
