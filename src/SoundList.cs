/*
 * Holds inspector-filled lists of BGM, sound-effect and voice numbers and returns an entry by
 * index; an index outside a list throws.
 */
using UnityEngine;

public class SoundList : MonoBehaviour
{
    [SerializeField] private BGMNumbers[] m_BGMs;
    [SerializeField] private SENumbers[] m_SEs;
    [SerializeField] private VoiceNumbers[] m_Voices;

    public BGMNumbers GetBGMNumber(int index)
    {
        return m_BGMs[index];
    }

    public SENumbers GetSENumber(int index)
    {
        return m_SEs[index];
    }

    public VoiceNumbers GetVoiceNumber(int index)
    {
        return m_Voices[index];
    }
}
