/*
 * Timeline track that accepts SubtitleClip clips, binds to a UI Text, and creates the mixer that
 * writes their text into it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>テキストをタイムラインで表示させるためのトラック</summary>
[TrackColor(0.855f, 0.8623f, 0.870f)]//トラックの色
[TrackClipType(typeof(SubtitleClip))]//トラックタイプ
[TrackBindingType(typeof(Text))]//追いかける対象
public class SubtitleTrack : TrackAsset
{
    //いじってはいけない
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        // One mixer input per clip; the bound Text reaches the mixer as playerData.
        return ScriptPlayable<SubtitleMixerBehaviour>.Create(graph, inputCount);
    }

    //いじってはいけない
    public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
    {
        base.GatherProperties(director, driver);
    }
}
