// Stand-in for UnityEngine's audio (AudioClip, AudioSource, AudioListener, UnityEngine.Audio's mixer). Nothing is
// heard: a clip is a named placeholder with a length, a source keeps its clip, volume and playing state (a
// clip that does not loop stops once its length has passed), and a mixer keeps its exposed parameters and finds its
// groups by name.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public class AudioSource : Behaviour
    {
        private float startedAt = float.NegativeInfinity;
        private bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);
        public void Play() { playing = true; startedAt = Time.unscaledTime; }
        public void PlayDelayed(float delay) { playing = true; startedAt = Time.unscaledTime + delay; }
        public void Stop() => playing = false;
    }

    public class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; set; }
    }

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        private readonly AudioMixerGroup[] groups;
        /// <summary>A mixer with the groups of those names, as the mixer asset holds them.</summary>
        public AudioMixer(params string[] groupNames) => groups = Array.ConvertAll(groupNames, n => new AudioMixerGroup { name = n, audioMixer = this });
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
        public AudioMixerGroup[] FindMatchingGroups(string path) => Array.FindAll(groups, g => g.name == path);
    }
}
