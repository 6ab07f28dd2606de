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
        AudioClip m_Clip;
        float m_Start, m_PausedAt = -1;
        bool m_Playing;
        internal readonly List<(AudioClip clip, float volume, float at)> oneShots = new List<(AudioClip, float, float)>();
        public AudioClip clip { get => m_Clip; set { m_Clip = value; } }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying => m_Playing && m_PausedAt < 0 && m_Clip != null && (loop || Time.time - m_Start < m_Clip.length);
        public float time
        {
            get { float t = (m_PausedAt >= 0 ? m_PausedAt : Time.time) - m_Start; return m_Clip == null ? 0 : loop && m_Clip.length > 0 ? t % m_Clip.length : System.Math.Min(t, m_Clip.length); }
            set => m_Start = Time.time - value;
        }
        public void Play() { m_Playing = true; m_PausedAt = -1; m_Start = Time.time; }
        public void Stop() { m_Playing = false; m_PausedAt = -1; }
        public void Pause() { if (isPlaying) m_PausedAt = Time.time; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) => oneShots.Add((c, volumeScale, Time.time));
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
