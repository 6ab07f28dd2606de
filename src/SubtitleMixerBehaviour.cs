/*
 * Mixes subtitle clips on a Timeline track into the bound UI Text: each frame the first input with
 * positive weight supplies the text, and with none the Text's earlier content is restored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>字幕テキストのミキサー</summary>
public class SubtitleMixerBehaviour : PlayableBehaviour
{
    string m_DefaultText;
    string m_AssignedText;
    Text m_TrackBinding;

    //いじってはいけない
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        m_TrackBinding = playerData as Text;

        if (m_TrackBinding == null)
            return;

        // On the first frame m_AssignedText is null, so the Text's initial content becomes the
        // fallback.
        if (m_TrackBinding.text != m_AssignedText)
            m_DefaultText = m_TrackBinding.text;

        int inputCount = playable.GetInputCount();
        string blendedText = m_DefaultText;

        for (int i = 0; i < inputCount; i++)
        {
            float inputWeight = playable.GetInputWeight(i);
            ScriptPlayable<SubtitleBehaviour> inputPlayable = (ScriptPlayable<SubtitleBehaviour>)playable.GetInput(i);
            SubtitleBehaviour input = inputPlayable.GetBehaviour();

            // No blending: the first active clip wins outright, and later overlapping clips are
            // ignored.
            if (inputWeight > 0.0f)
            {
                blendedText =  input.text;
                break;
            }
        }

        // Written on every frame the graph processes, and remembered so that a change made
        // elsewhere becomes the new fallback text.
        m_AssignedText = blendedText;
        m_TrackBinding.text = blendedText;
    }
}
