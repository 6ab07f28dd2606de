/*
 * Timeline clip asset holding a SubtitleBehaviour template; each clip's playable is created from
 * that template so the mixer can read its text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>編集クリップ</summary>
[System.Serializable]
public class SubtitleClip : PlayableAsset,ITimelineClipAsset
{
    //クリップの編集
    public SubtitleBehaviour template = new SubtitleBehaviour();

    //いじってはいけない
    public ClipCaps clipCaps
    {
        // None: the clip declares no blending, looping or other Timeline clip features.
        get { return ClipCaps.None; }
    }

    //いじってはいけない
    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<SubtitleBehaviour>.Create(graph, template);
        return playable;
    }
}
