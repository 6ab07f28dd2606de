// Part of the engine stand-in: plain sound sources and clips; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        float m_Start;
        bool m_Playing;
        readonly List<(AudioClip clip, float at)> oneShots = new List<(AudioClip, float)>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }

        public bool isPlaying => m_Playing && clip != null && (loop || Time.time - m_Start < clip.length)
            || oneShots.Exists(s => Time.time - s.at < s.clip.length);
        public float time => clip == null ? 0 : loop && clip.length > 0 ? (Time.time - m_Start) % clip.length : System.Math.Min(Time.time - m_Start, clip.length);
        public void Play() { m_Playing = true; m_Start = Time.time; }
        public void Stop() => m_Playing = false;
        public void PlayOneShot(AudioClip c, float volumeScale = 1) => oneShots.Add((c, Time.time));
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixerSnapshot current { get; internal set; }
    }
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; set; }
        public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.current = this; }
    }
}
