/*
 * Timeline clip data: each clip carries one subtitle string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>クリップの編集</summary>
[System.Serializable]
public class SubtitleBehaviour : PlayableBehaviour
{
    public string text;
}
