/*
 * Runs one persistent audio manager that adds a looping BGM source, ten SE sources and three voice
 * sources to its own GameObject in Awake. Callers reach it through GetInstance and pick clips by
 * enum numbers that index the serialized clip arrays, and CheckAudioClips filters out numbers that
 * are out of range. Volume and mute are kept in a SoundVolume object, and Update copies them to
 * the sources every frame, so the setters and fade coroutines only change those numbers. BGM fades
 * move the volume in steps every 0.025 s, and m_IsBGMFadeOut decides which fade may keep going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class SoundVolume
{
  // ミュートフラグ
  public bool m_Mute;
  // BGM音量
  public float m_BGM = 1.0f;
  // ボイス音量
  public float m_Voice = 1.0f;
  // SE音量
  public float m_SE = 1.0f;

  // 初期化
  public void Init()
  {
    // Sets every channel back to full volume and turns mute off.
    m_BGM = 1.0f;
    m_Voice = 1.0f;
    m_SE = 1.0f;
    m_Mute = false;
  }
}

public class SoundMgr : MonoBehaviour
{
  // シングルトン用変数
  private static SoundMgr Instance;
  // BGM再生用
  private AudioSource m_BGMSrc;

  [SerializeField]
  private AudioClip[] m_BGMs;
  [SerializeField]
  private AudioClip[] m_SEs;
  [SerializeField]
  private AudioClip[] m_Voices;
  /// <summary>
  /// Shared settings read by Update each frame, so changing these fields is how callers and the
  /// fades change what is heard.
  /// </summary>
  public SoundVolume m_Volume = new SoundVolume();

  /// <summary>
  /// The pool size sets how many SEs can overlap, and while all ten are playing PlaySE drops a new
  /// request.
  /// </summary>
  private AudioSource[] m_SESrcs = new AudioSource[10];
  private AudioSource[] m_VoiceSrcs = new AudioSource[3];
  [SerializeField]
  private float m_FadeInTime = 0.1f;
  [SerializeField]
  private float m_FadeOutTime = 0.1f;
  /// <summary>
  /// Sets the fade direction: VolumeUP runs only while this is false and VolumeDown only while it
  /// is true, so setting it ends the opposite coroutine at its next check.
  /// </summary>
  [SerializeField]
  private bool m_IsBGMFadeOut = true;
  //===================================
  // インスタンス作成
  // # return : シングルトンインスタンス
  //
  //==================================
  public static SoundMgr GetInstance()
  {
    // The scene is searched only on first use or after the cached manager is gone; if none exists
    // the error is logged and null is returned.
    if (Instance == null)
    {
      Instance = FindObjectOfType<SoundMgr>();

      if (Instance == null)
      {
        Debug.LogError("SoundMgr Instance Error");
      }
    }
    return Instance;
  }

  //=================================
  // 初期化
  //
  //==================================
  private void Awake()
  {
    // シーン遷移しても破棄しない
    DontDestroyOnLoad(gameObject);
    // A copy from a reloaded scene destroys itself, so only the first manager plays.
    if (FindObjectsOfType<SoundMgr>().Length > 1)
      Destroy(gameObject);
    // オブジェクトにAudioSourceコンポーネント追加
    m_BGMSrc = gameObject.AddComponent<AudioSource>();
    // ループ再生ON
    m_BGMSrc.loop = true;
    // SE用AudioSource
    for (int i = 0; i < m_SESrcs.Length; i++)
    {
      // Each added component is a separate AudioSource, so each pool slot can hold and play its
      // own clip at the same time.
      m_SESrcs[i] = gameObject.AddComponent<AudioSource>();
    }
    // Voice用AudioSource
    for (int i = 0; i < m_VoiceSrcs.Length; i++)
    {
      m_VoiceSrcs[i] = gameObject.AddComponent<AudioSource>();
    }
  }
  //===================================
  // ミュート・音量の反映
  //
  //==================================
  private void Update()
  {
    // Runs every frame, so a change to m_Volume reaches all fourteen sources by the next frame at
    // the latest.
    m_BGMSrc.mute = m_Volume.m_Mute;
    for (int i = 0; i < m_SESrcs.Length; i++)
    {
      m_SESrcs[i].mute = m_Volume.m_Mute;
    }
    for (int i = 0; i < m_VoiceSrcs.Length; i++)
    {
      m_VoiceSrcs[i].mute = m_Volume.m_Mute;
    }
    m_BGMSrc.volume = m_Volume.m_BGM;

    for (int i = 0; i < m_SESrcs.Length; i++)
    {
      m_SESrcs[i].volume = m_Volume.m_SE;
    }
    for (int i = 0; i < m_VoiceSrcs.Length; i++)
    {
      m_VoiceSrcs[i].volume = m_Volume.m_Voice;
    }
  }

  //BGM関連

  //===================================
  // BGM再生
  // # num : 再生BGMの番号
  //
  //==================================
  public void PlayBGM(BGMNumbers num)
  {
    //再生するBGMの番号を整数型に
    int n = (int)num;
    // An out-of-range number is ignored.
    if (CheckAudioClips(m_BGMs, n))
      return;
    //BGMが設定されていなければ再生停止
    if (m_BGMs[n] == null)
    {
      // A null entry in the clip array is treated as a request to stop the BGM.
      StopBGM();
      return;
    }

    // Clearing the flag stops a running VolumeDown, so the track that keeps or starts playing is
    // not faded down and cut off.
    m_IsBGMFadeOut = false;

    //再生するBGMが現在再生してるものと同じならreturn
    if (CheckBGM(n))
      return;

    //再生BGM切り替え関数
    ChangeBGM(n);
  }
  //===================================
  // BGM停止関数
  //
  //==================================
  public void StopBGM()
  {
    //BGM停止
    m_BGMSrc.Stop();
    //設定されているオーディオクリップを空に
    m_BGMSrc.clip = null;
  }

  //===================================
  // BGMフェード関数
  // # num : 再生BGMの番号
  //
  //==================================
  public void FadeInBGM(BGMNumbers num, float volume = 0.0f)
  {
    //再生するBGMの番号を整数型に
    int n = (int)num;
    m_IsBGMFadeOut = false;
    // The start volume (0 by default) takes effect at once, and the next Update applies it to the
    // source before VolumeUP first raises it.
    m_Volume.m_BGM = volume;
    // The track already playing (or an out-of-range number) is not restarted: its volume ramps from the start volume to 1.
    if (CheckBGM(n))
    {
      StartCoroutine(VolumeUP());
      return;
    }

    //再生BGM切り替え関数
    ChangeBGM(n);
  }

  //=============================
  // BGM音量を下げる
  //
  //=============================
  public void FadeOutBGM()
  {
    m_IsBGMFadeOut = true;
    // The fade ends by stopping the source and clearing its clip at volume 0, unless PlayBGM or
    // FadeInBGM clears the flag first.
    StartCoroutine(VolumeDown());
  }

  //---------------------------------------
  private IEnumerator VolumeUP()
  {
    // Example: starting at 0 with m_FadeInTime 0.3, the volume goes 0.3, 0.6, 0.9 and is then
    // capped at 1, which ends the loop.
    while (m_Volume.m_BGM < 1.0f && !m_IsBGMFadeOut)
    {
      yield return new WaitForSeconds(0.025f);

      m_Volume.m_BGM = Mathf.Min(m_Volume.m_BGM + m_FadeInTime, 1.0f);
    }
  }
  private IEnumerator VolumeDown()
  {
    while (m_Volume.m_BGM > 0 && m_IsBGMFadeOut)
    {
      yield return new WaitForSeconds(0.025f);
      // Checked again after the wait because a play or fade-in call may have cleared the flag
      // during it, and without this check one more step would lower the new track.
      if (!m_IsBGMFadeOut)
        yield break;

      m_Volume.m_BGM = Mathf.Max(m_Volume.m_BGM - m_FadeOutTime, 0.0f);

      if (m_Volume.m_BGM <= 0.0f)
      {
        m_BGMSrc.Stop();
        m_BGMSrc.clip = null;
      }
    }
  }

  //===================================
  // 再生するBGMが現在再生中のものと同一かのチェック
  // # index : 再生するBGMの番号
  // # return : false : 別のBGM
  //            true : 同じBGM
  //==================================
  private bool CheckBGM(int index)
  {
    // The || short-circuits, so an out-of-range index returns true without reading m_BGMs, and
    // callers then treat it as the track already playing.
    return CheckAudioClips(m_BGMs, index) ||                    //BGM番号が範囲内かのチェック
        m_BGMSrc.clip == m_BGMs[index];    //再生するBGMが現在再生してるものと同じか
  }

  //===================================
  // BGM切り替え関数
  // # index : 再生するAudioClipの配列の要素番号
  //
  //==================================
  private void ChangeBGM(int index)
  {
    // BGM停止関数
    m_BGMSrc.Stop();
    //引数に入ってるBGM番号からBGMを選んで再生
    m_BGMSrc.clip = m_BGMs[index];
    //BGM再生
    m_BGMSrc.Play();
    // VolumeUP only raises a volume below 1, so when PlayBGM switches tracks at full volume it
    // finishes at once.
    StartCoroutine(VolumeUP());
  }

  //====================================
  // BGM再生時の音量変更関数
  // # volume : 音量
  //
  //====================================
  public void ChangeBGMVolume(float volume)
  {
    //BGM音量をいじる
    m_Volume.m_BGM = volume;
  }

  //===================================
  // SE再生
  // # num : 再生するSEの番号
  //
  //==================================
  public void PlaySE(SENumbers num, bool isLoop = false)
  {
    //再生するSEの番号を整数型に
    int n = (int)num;

    //SE再生できない/しないときにはこの関数から抜ける
    if (CheckAudioClips(m_SEs, n))
      return;

    // The first idle source is used, and a looping SE keeps its source busy until StopSE or
    // StopAllSE stops it.
    for (int i = 0; i != m_SESrcs.Length; i++)
    {
      //SE再生していない空いてるAudioSourceがあったら
      if (!m_SESrcs[i].isPlaying)
      {
        //再生SE切り替え
        m_SESrcs[i].clip = m_SEs[n];
        m_SESrcs[i].loop = isLoop;
        m_SESrcs[i].Play();
        return;
      }
    }
  }

  //===================================
  // SE停止
  // # num : 再生するSEの番号
  //
  //==================================
  public void StopSE(SENumbers num)
  {
    //再生するSEの番号を整数型に
    int n = (int)num;

    // The SE number checks the clip array; every source holding that SE is stopped.
    if (CheckAudioClips(m_SEs, n))
      return;
    foreach (var src in m_SESrcs)
    {
      if (src.clip != m_SEs[n])
        continue;
      src.loop = false;

      // プレイ中のSEを停止
      src.Stop();

      // SEに設定されたAudioClipを消す
      src.clip = null;
    }
  }


  /// <summary>
  /// Stops and empties every SE slot, including looping ones, so the whole pool is free again.
  /// </summary>
  public void StopAllSE()
  {
    foreach (var src in m_SESrcs)
    {
      src.loop = false;

      // プレイ中のSEを停止
      src.Stop();

      // SEに設定されたAudioClipを消す
      src.clip = null;
    }
  }

  //====================================
  // SE再生時の音量変更関数
  // # volume : 音量
  //
  //====================================
  public void ChangeSEVolume(float volume)
  {
    m_Volume.m_SE = volume;
  }

  //===================================
  // ボイス再生
  // # num : 再生するボイスの番号
  //
  //==================================
  public void PlayVoice(VoiceNumbers num)
  {
    //再生するVoiceの番号を整数型に
    int n = (int)num;

    //ボイス再生できない
    if (CheckAudioClips(m_Voices, n))
      return;
    // Only three voices can play at once, and a request made while all three are busy is dropped.
    for (int i = 0; i != m_VoiceSrcs.Length; i++)
    {
      //ボイス再生していない空いてるAudioSourceがあったら
      if (!m_VoiceSrcs[i].isPlaying)
      {
        //再生ボイス切り替え
        m_VoiceSrcs[i].clip = m_Voices[n];
        m_VoiceSrcs[i].Play();
        return;
      }
    }
  }

  public void StopAllVoice()
  {
    foreach (var src in m_VoiceSrcs)
    {
      // プレイ中のボイスを停止
      src.Stop();

      // ボイスに設定されたAudioClipを消す
      src.clip = null;
    }
  }
  //====================================
  // ボイス再生時の音量変更関数
  // # volume : 音量
  //
  //====================================
  public void ChangeSEVoice(float volume)
  {
    // Sets the voice channel volume, despite SE in the method name.
    m_Volume.m_Voice = volume;
  }
  //===================================
  // 番号が配列の範囲外かのチェック
  // # return : true : 範囲外
  //
  //==================================
  private bool CheckAudioClips(AudioClip[] audios, int index)
  {
    // Returns true when the index is out of range: with 10 clips, index 9 gives false and index 10
    // or -1 gives true.
    if ((index >= 0) && (audios.Length > index))
    {
      return false;
    }
    else
    {
      return true;
    }
  }
}
