/*
 * Covers the scripted scenes: timeline subtitles, the boss demo's rescue loop, timed fades and
 * managers, an IK pose and the playable demo player. Timeline builds a subtitle track bound to a
 * Text and starts it playing. BossDemo and DemoPlay assemble the scenes that Stage.Boot loads
 * under a name. Fade builds a fading image with its timer fields set. Each test advances time and
 * input and checks text, positions, timeline time or the active scene name.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;

public class CutsceneTests
{
    /// <summary>
    /// Each subtitle becomes a one-second clip at its start time. A final zero-length clip at
    /// length makes the timeline last at least that long, even when no subtitles are passed, as in
    /// BossDemo.
    /// </summary>
    static PlayableDirector Timeline(double length, params (double start, string line)[] subtitles)
    {
        var timeline = new TimelineAsset();
        var track = timeline.CreateTrack<SubtitleTrack>();
        foreach (var (start, line) in subtitles)
        {
            TimelineClip clip = track.CreateClip<SubtitleClip>();
            clip.start = start;
            clip.duration = 1;
            ((SubtitleClip)clip.asset).template.text = line;
        }
        TimelineClip end = track.CreateClip<SubtitleClip>();
        end.start = length;
        end.duration = 0;
        var go = new GameObject("Timeline");
        var director = go.AddComponent<PlayableDirector>();
        director.playableAsset = timeline;
        // The track writes into this Text, which the subtitle test later finds by its name.
        director.SetGenericBinding(track, new GameObject("Subtitle").AddComponent<Text>());
        director.Play();
        return director;
    }

    [Fact]
    public void SubtitlesFollowThePlayHeadAndTheEndChangesScene()
    {
        Stage.Boot("OP", () =>
        {
            Host.Set(Timeline(4, (0.5, "first line"), (2, "second line")).gameObject.AddComponent<TimelineSceneChange>(), "sceneType", SceneType.OP2);
        });
        Text text = GameObject.Find("Subtitle").GetComponent<Text>();
        Assert.Equal("", text.text);
        Assert.True(Host.RunUntil(() => text.text == "first line", 1));
        Host.Run(0.9f);
        Assert.Equal("first line", text.text);
        Assert.True(Host.RunUntil(() => text.text == "", 0.5f));
        Assert.True(Host.RunUntil(() => text.text == "second line", 1));
        Assert.True(Host.RunUntil(() => text.text == "", 1.2f));
        Assert.Equal("OP", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "OP2", 5));
    }

    static void BossDemo()
    {
        // A 30 second timeline with no subtitles. The girl starts at y -0.5, and the game-over
        // panel starts fully transparent.
        Timeline(30);
        var girl = new GameObject("Girl");
        girl.AddComponent<Animator>();
        girl.transform.position = new Vector3(0, -0.5f, 0);
        var demo = new GameObject("BossDemo");
        var helping = demo.AddComponent<BossDemo1Helping>();
        helping.smoothTime = 0.4f;
        Host.Set(helping, "Girl", girl);
        Host.Set(helping, "fadePanel", new GameObject("FadePanel").AddComponent<Image>());
        var gameOver = new GameObject("GameOver").AddComponent<Image>();
        gameOver.color = new Color(0, 0, 0, 0);
        Host.Set(helping, "gameOverPanel", gameOver);
        demo.AddComponent<BossDemo1Controller>();
    }

    [Fact]
    public void TheBossDemoLoopsUntilTheRescueLiftsTheGirl()
    {
        Stage.Boot("BossDemo01", BossDemo);
        var director = Object.FindObjectOfType<PlayableDirector>();
        Host.Run(12);
        Assert.InRange(director.time, 10, 11.4);
        Transform girl = GameObject.Find("Girl").transform;
        Assert.InRange(girl.position.y, -1.5f, -0.6f);
        for (int i = 0; i < 200 && girl.position.y < 0; i++) Stage.Press("ButtonB");
        Host.Frame();
        Assert.True(Object.FindObjectOfType<BossDemo1Helping>().timelineFlag);
        Assert.True(director.time >= 20);
        Assert.True(GameObject.Find("Girl").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void TheBossDemoRetriesWhenTheGirlSinks()
    {
        int builds = 0;
        Stage.Boot("BossDemo01", BossDemo);
        Host.AddScene("BossDemo1", () => builds++);
        Assert.True(Host.RunUntil(() => builds == 1, 30));
    }

    /// <summary>
    /// Makes an image named after T with the given starting alpha, then adds T and sets its
    /// fadecounter and fadespeed. stagename is set only when next is not null.
    /// </summary>
    static T Fade<T>(float alpha, float counter, float speed, string next) where T : Component
    {
        var image = new GameObject(typeof(T).Name).AddComponent<Image>();
        image.color = new Color(0, 0, 0, alpha);
        var fade = image.gameObject.AddComponent<T>();
        Host.Set(fade, "fadecounter", counter);
        Host.Set(fade, "fadespeed", speed);
        if (next != null) Host.Set(fade, "stagename", next);
        return fade;
    }

    [Fact]
    public void DemoFadesLoadTheirScenesAfterTheirTimers()
    {
        Stage.Boot("OP", () => Fade<FadeInDemo>(0, 0.2f, 1, "OP2"));
        Host.Run(1.9f);
        Assert.Equal("OP", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "OP2", 1.5f));

        Stage.Boot("OP", () => Fade<FadeOutDemo>(1, 0.1f, 0.05f, "Opening2_2"));
        Host.Run(0.9f);
        Assert.Equal("OP", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Opening2_2", 1));

        Stage.Boot("OP", () => Fade<FadeOutInDemo>(1, 0.1f, 0.5f, null));
        Host.Run(1.2f);
        Assert.InRange(GameObject.Find("FadeOutInDemo").GetComponent<Image>().color.a, 0.4f, 0.8f);
        Host.Run(1);
        Assert.True(GameObject.Find("FadeOutInDemo").GetComponent<Image>().color.a <= 0);
    }

    [Fact]
    public void TimedManagersSwitchTheirObjects()
    {
        Stage.Boot("Opening2_2", () =>
        {
            var op = new GameObject("Opening").AddComponent<Opening2_2Manager>();
            Host.Set(op, "raintime", 0.1f);
            foreach (string f in new[] { "m_rain01", "m_rain02", "m_rainbgm" }) Host.Set(op, f, new GameObject(f));
            var op3 = new GameObject("OP2_3").AddComponent<OP2_3Manager>();
            Host.Set(op3, "NareTime", 0.1f);
            Host.Set(op3, "norainTime", 0.2f);
            foreach (string f in new[] { "m_Naresion", "rain01", "rain02" }) Host.Set(op3, f, new GameObject(f));
        });
        Assert.Null(GameObject.Find("m_rain01"));
        Assert.Null(GameObject.Find("m_Naresion"));
        Host.Run(1.1f);
        Assert.NotNull(GameObject.Find("m_rain01"));
        Assert.NotNull(GameObject.Find("m_rainbgm"));
        Assert.NotNull(GameObject.Find("m_Naresion"));
        Assert.Null(GameObject.Find("rain01"));
        Assert.NotNull(GameObject.Find("rain02"));
        Host.Run(1);
        Assert.Null(GameObject.Find("rain02"));
    }

    [Fact]
    public void AnIKPoserSetsItsGoal()
    {
        Stage.Boot("Demo_3_2", () =>
        {
            var boy = new GameObject("Boy");
            boy.AddComponent<Animator>();
            var hand = new GameObject("Hand");
            hand.transform.position = new Vector3(1, 2, 3);
            boy.AddComponent<PlayerDemoIK>().m_LeftHand = hand.transform;
        });
        Host.Frame();
        Animator animator = GameObject.Find("Boy").GetComponent<Animator>();
        Assert.Equal(new Vector3(1, 2, 3), animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
    }

    /// <summary>
    /// Builds the demo stage by hand around Player_Demo. The boy is tagged Player and has four
    /// named child points one unit up. The girl is 5 units along x, and the main camera sits 2 up
    /// and 4 back inside its rig. The lessons and pause menu come from StageScene.
    /// </summary>
    static void DemoPlay()
    {
        var boy = new GameObject("Player_Demo") { tag = "Player" };
        boy.AddComponent<Rigidbody>();
        boy.AddComponent<AudioSource>();
        boy.AddComponent<CapsuleCollider>();
        boy.AddComponent<Animator>();
        var demo = boy.AddComponent<Player_Demo>();
        new GameObject("RainManager");
        boy.AddComponent<PlayerBullet>();
        foreach (string n in new[] { "ResetCameraPosition", "SlopeRayPoint", "HeadRayPoint", "PlayerBullet" }) StageScene.Child(boy, n, Vector3.up);
        new GameObject("Girl") { tag = "Girl" }.transform.position = new Vector3(5, 0, 0);
        var rig = new GameObject("PlayerCamera");
        rig.AddComponent<PlayerCamera>();
        var camera = StageScene.Child(rig, "Main Camera", new Vector3(0, 2, -4));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("PauseDemo");
        new GameObject("EnemyManager").AddComponent<EnemyManager>();
        StageScene.Lessons();
        StageScene.PauseMenu();
    }

    [Fact]
    public void TheDemoPlayerWalksAndPausesLikeTheStagePlayer()
    {
        Stage.Boot("Demo_3_Play", DemoPlay);
        Transform boy = GameObject.Find("Player_Demo").transform;
        Host.SetAxis("LeftStickY", 1);
        Host.Run(0.5f);
        Host.SetAxis("LeftStickY", 0);
        Assert.InRange(boy.position.z, 1.2f, 1.45f);
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Assert.True(boy.position.z > 2.5f);
        // After Pause the demo player is in PAUSENOW, and his z must not change over 0.5 s even
        // though Vertical is still held. Vertical is released only at the end.
        Stage.Press("Pause");
        Assert.Equal(Player_Demo.PlayerDemoPause.PAUSENOW, boy.GetComponent<Player_Demo>().m_PlayerDemoPause);
        float z = boy.position.z;
        Host.Run(0.5f);
        Assert.Equal(z, boy.position.z);
        Host.SetAxis("Vertical", 0);
    }
}
