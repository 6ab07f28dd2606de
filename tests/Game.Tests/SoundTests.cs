/*
 * Drives SoundMgr directly after booting an empty Stage1 next to ManagerScene, checking BGM
 * playback and fades, SE slot allocation, volume and mute propagation, ignored out-of-range
 * numbers and source limits. Sources are picked by position, as noted on Sources, so index 0 is
 * BGM, 1 to 10 are SE and 11 onward are voice. Volume changes made through m_Volume only reach the
 * sources after a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
    // The BGM source, then the 10 SE sources, then the 3 voice sources, in the order Awake adds them.
    static AudioSource[] Sources(SoundMgr sm) => sm.GetComponents<AudioSource>();

    static SoundMgr Boot()
    {
        // The empty builder leaves only ManagerScene's objects, so SoundMgr is the only thing that
        // can play.
        Stage.Boot("Stage1", () => { });
        return SoundMgr.GetInstance();
    }

    [Fact]
    public void SoundMgrPlaysFadesAndStopsMusicAndEffects()
    {
        SoundMgr sm = Boot();
        AudioSource bgm = Sources(sm)[0];
        sm.PlayBGM(BGMNumbers.TITLE);
        Host.Run(0.5f);
        Assert.Equal("BGM_TITLE", bgm.clip.name);
        Assert.True(bgm.isPlaying && bgm.loop);
        // Replaying the track already playing keeps its position; only a different number swaps
        // the clip.
        float played = bgm.time;
        sm.PlayBGM(BGMNumbers.TITLE);
        Assert.Equal(played, bgm.time);
        sm.PlayBGM(BGMNumbers.STAGE1);
        Assert.Equal("BGM_STAGE1", bgm.clip.name);

        // After 0.05 s the fade is partway; once m_BGM reaches exactly 0 the source is stopped and
        // its clip cleared.
        sm.FadeOutBGM();
        Host.Run(0.05f);
        Assert.InRange(sm.m_Volume.m_BGM, 0.01f, 0.99f);
        Assert.True(Host.RunUntil(() => sm.m_Volume.m_BGM == 0, 1));
        Assert.False(bgm.isPlaying);
        Assert.Null(bgm.clip);

        // Each PlaySE takes the next free SE source in order, so CURSOR lands in slot 0 and
        // DECISION in slot 1.
        sm.PlaySE(SENumbers.CURSOR);
        sm.PlaySE(SENumbers.DECISION);
        AudioSource[] se = Sources(sm).Skip(1).Take(10).ToArray();
        Assert.Equal("SE_CURSOR", se[0].clip.name);
        Assert.Equal("SE_DECISION", se[1].clip.name);
        // StopSE stops and clears only the source holding that clip.
        sm.StopSE(SENumbers.DECISION);
        Assert.True(se[0].isPlaying);
        Assert.False(se[1].isPlaying);
        Assert.Null(se[1].clip);

        sm.m_Volume.m_Mute = true;
        sm.m_Volume.m_SE = 0.3f;
        sm.m_Volume.m_Voice = 0.6f;
        // After one frame mute reaches all 14 sources, SE volume 0.3 the ten SE sources and voice
        // volume 0.6 the voice sources.
        Host.Frame();
        Assert.All(Sources(sm), s => Assert.True(s.mute));
        Assert.All(se, s => Assert.Equal(0.3f, s.volume));
        Assert.All(Sources(sm).Skip(11), s => Assert.Equal(0.6f, s.volume));
    }

    [Fact]
    public void OutOfRangeNumbersAreIgnoredAndSourcesAreLimited()
    {
        SoundMgr sm = Boot();
        // NULL, SE 13, voice 1 and BGM 7 must all be ignored, leaving every source silent.
        sm.PlaySE(SENumbers.NULL);
        sm.PlaySE((SENumbers)13);
        sm.PlayVoice((VoiceNumbers)1);
        sm.FadeInBGM((BGMNumbers)7);
        Assert.DoesNotContain(Sources(sm), s => s.isPlaying);

        // A looped SE is stopped by StopSE like any other.
        sm.PlaySE(SENumbers.RUSH, true);
        sm.StopSE(SENumbers.RUSH);
        Assert.DoesNotContain(Sources(sm), s => s.isPlaying);

        // Eleven SE requests can fill only the ten SE sources, and four voice requests only the
        // three voice sources.
        for (int i = 0; i < 11; i++) sm.PlaySE(SENumbers.DECISION);
        for (int i = 0; i < 4; i++) sm.PlayVoice(VoiceNumbers.TEST);
        Assert.Equal(10, Sources(sm).Skip(1).Take(10).Count(s => s.isPlaying));
        Assert.Equal(3, Sources(sm).Skip(11).Count(s => s.isPlaying));
        sm.StopAllSE();
        sm.StopAllVoice();
        Assert.DoesNotContain(Sources(sm), s => s.isPlaying);
    }

    [Fact]
    public void FadeInRampsFromItsStartVolumeToOne()
    {
        SoundMgr sm = Boot();
        // The start volume is stored at once but reaches the BGM source only after a frame; it
        // then ramps up and must hit exactly 1 within a second.
        sm.FadeInBGM(BGMNumbers.STAGE2, 0.2f);
        Assert.Equal(0.2f, sm.m_Volume.m_BGM);
        Host.Frame();
        Assert.Equal(0.2f, Sources(sm)[0].volume);
        Host.Run(0.05f);
        Assert.InRange(sm.m_Volume.m_BGM, 0.25f, 0.99f);
        Assert.True(Host.RunUntil(() => sm.m_Volume.m_BGM == 1, 1));
        Assert.Equal("BGM_STAGE2", Sources(sm)[0].clip.name);
        // A fade-in started during a fade-out ramps the same track back to 1 without stopping it,
        // and a fade-out started during a fade-in still reaches 0.
        sm.FadeOutBGM();
        Host.Run(0.1f);
        sm.FadeInBGM(BGMNumbers.STAGE2);
        Assert.True(Host.RunUntil(() => sm.m_Volume.m_BGM == 1, 1), "the track already playing ramps back to 1");
        Assert.True(Sources(sm)[0].isPlaying, "a fade-in during a fade-out keeps the track playing");
        sm.FadeInBGM(BGMNumbers.STAGE2);
        Host.Run(0.05f);
        sm.FadeOutBGM();
        Assert.True(Host.RunUntil(() => sm.m_Volume.m_BGM == 0, 1), "a fade-out during a fade-in reaches 0");
    }

    [Fact]
    public void StageMusicStartsWithTheStage()
    {
        // With m_StageNumber 1 the component starts BGM_STAGE2 as soon as the stage boots.
        Stage.Boot("Stage2", () => Host.Set(new GameObject("BGM").AddComponent<PlayBgm>(), "m_StageNumber", 1));
        Assert.Equal("BGM_STAGE2", Sources(SoundMgr.GetInstance())[0].clip.name);
    }
}
