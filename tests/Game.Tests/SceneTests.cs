/*
 * Checks scene flow through SceneMgr, the Escape and Pause-plus-Select shortcuts to Title, the
 * hold-to-skip gauge, the SceneTypeSet name table and a timeline that changes scene when it stops.
 * Scenes are Host builders, so loading a scene reruns its builder; the titleBuilds counter tells a
 * real reload apart from no change. Scene changes are requested through SceneMgr and only show up
 * in GetSceneName after a frame has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// Static, so it keeps counting across tests; assertions compare it with a value captured just
    /// before, never with an absolute count.
    /// </summary>
    static int titleBuilds;

    static void BootTitle() => Stage.Boot("Title", () => { titleBuilds++; new GameObject("TitleObject"); });

    [Fact]
    public void StartLoadsManagerSceneAndSceneMgrChangesScenes()
    {
        BootTitle();
        // Booting Title also loads ManagerScene next to it.
        Assert.True(SceneManager.GetSceneByName("ManagerScene").IsValid());
        SceneMgr mgr = SceneMgr.GetInstance();
        Assert.NotNull(mgr);
        Assert.Equal("Title", mgr.GetSceneName());

        mgr.ChangeScene(SceneType.Stage2);
        Host.Frame();
        Assert.Equal("Stage2", mgr.GetSceneName());
        Assert.Equal("Title", mgr.GetPrevSceneName());
        // SceneMgr must be the same instance after the single-mode load of Stage2.
        Assert.True(SceneMgr.GetInstance() == mgr, "SceneMgr survives the single-mode load");

        int before = titleBuilds;
        // Going back to Title rebuilds it exactly once, so the counter rises by 1.
        mgr.ChangePrevScene();
        Host.Frame();
        Assert.Equal("Title", mgr.GetSceneName());
        Assert.Equal(before + 1, titleBuilds);

        // Reloading runs the Title builder a second time; because the reload starts from Title,
        // both the current and previous names read Title.
        mgr.ReloadScene();
        Host.Frame();
        Assert.Equal(before + 2, titleBuilds);
        Assert.Equal("Title", mgr.GetSceneName());
        Assert.Equal("Title", mgr.GetPrevSceneName());

        mgr.TimeStop();
        Assert.Equal(0f, Time.timeScale);
        mgr.TimeSet(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        mgr.TimeStart();
        Assert.Equal(1f, Time.timeScale);
        // Quit is observed only through Host.QuitRequested.
        mgr.Quit();
        Assert.True(Host.QuitRequested);

        // Loading ManagerScene a second time additively must still leave a single SoundMgr and a
        // single SceneMgr.
        SceneManager.LoadScene("ManagerScene", LoadSceneMode.Additive);
        Host.Frame();
        Assert.Single(Object.FindObjectsOfType<SoundMgr>());
        Assert.Single(Object.FindObjectsOfType<SceneMgr>());
    }

    [Fact]
    public void EscapeOrPauseWithSelectInOneFrameGoesToTitle()
    {
        BootTitle();
        SceneMgr.GetInstance().ChangeScene(SceneType.Stage1);
        Host.Frame();
        // Escape needs two frames held before the Title load shows.
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Title", SceneMgr.GetInstance().GetSceneName());
        Host.SetKey(KeyCode.Escape, false);

        SceneMgr.GetInstance().ChangeScene(SceneType.Stage1);
        Host.Frame();
        // Each Stage.Press releases its button before the next starts, so Pause and Select pressed
        // one after the other do not count as the shortcut.
        Stage.Press("Pause");
        Stage.Press("Select");
        Assert.Equal("Stage1", SceneMgr.GetInstance().GetSceneName());

        // Holding both in the same frames does; two frames later the scene is Title.
        Host.SetButton("Pause", true);
        Host.SetButton("Select", true);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Title", SceneMgr.GetInstance().GetSceneName());
    }

    [Fact]
    public void HoldingButtonAOnTheSkipGaugeChangesScene()
    {
        Stage.Boot("Opening2_2", () =>
        {
            new GameObject("SkipCircle").AddComponent<Image>();
            Host.Set(new GameObject("Skip").AddComponent<Skip>(), "sceneType", SceneType.Stage1);
        });
        Image circle = GameObject.Find("SkipCircle").GetComponent<Image>();
        // Holding A for 0.5 s fills the gauge to about 0.5, and 0.25 s after release it drains to
        // about 0.25, so it empties at roughly the rate it fills and no scene change happens.
        Host.SetButton("ButtonA", true);
        Host.Run(0.5f);
        Assert.InRange(circle.fillAmount, 0.4f, 0.6f);
        Host.SetButton("ButtonA", false);
        Host.Run(0.25f);
        Assert.InRange(circle.fillAmount, 0.15f, 0.35f);
        Assert.Equal("Opening2_2", SceneMgr.GetInstance().GetSceneName());

        // The P key alone must complete the skip to Stage1 within 2 s.
        Host.SetKey(KeyCode.P, true);
        Assert.True(Host.RunUntil(() => SceneMgr.GetInstance().GetSceneName() == "Stage1", 2));
    }

    [Fact]
    public void SceneTableSkipsNullEntriesAndFailsOnUnknownTypes()
    {
        // Boots only this scene, without ManagerScene or the other scene types.
        Host.Reset();
        Host.AddScene("Table", () =>
        {
            var table = new GameObject("Table").AddComponent<SceneTypeSet>();
            // The NULL entry is skipped and Stage1 appears twice; the later name, "Second", is the
            // one returned.
            Host.Set(table, "m_Types", new[] { SceneType.NULL, SceneType.Stage1, SceneType.Stage1 });
            Host.Set(table, "m_Names", new[] { "Nothing", "First", "Second" });
        });
        Host.Boot("Table");
        var set = Object.FindObjectOfType<SceneTypeSet>();
        // The table must be filled by SetSceneName before any lookup.
        set.SetSceneName();
        Assert.Equal("Second", set.GetSceneName(SceneType.Stage1));
        // A skipped type and a type absent from the table both throw KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => set.GetSceneName(SceneType.NULL));
        Assert.Throws<KeyNotFoundException>(() => set.GetSceneName(SceneType.Stage2));
    }
}

public class DirectorSceneChangeTests
{
    [Fact]
    public void AStoppedTimelineChangesSceneOnce()
    {
        Stage.Boot("OP", () =>
        {
            var timeline = new UnityEngine.Timeline.TimelineAsset();
            // A single one-second subtitle clip makes the director stop soon after it starts
            // playing.
            timeline.CreateTrack<SubtitleTrack>().CreateClip<SubtitleClip>().duration = 1;
            var go = new GameObject("Timeline");
            var director = go.AddComponent<UnityEngine.Playables.PlayableDirector>();
            director.playableAsset = timeline;
            director.Play();
            Host.Set(go.AddComponent<TimelineSceneChange>(), "sceneType", SceneType.Stage1);
        });
        Assert.Equal("OP", SceneMgr.GetInstance().GetSceneName());
        // When it stops the scene becomes Stage1 within 2 s, and OP is recorded as the previous
        // scene.
        Assert.True(Host.RunUntil(() => SceneMgr.GetInstance().GetSceneName() == "Stage1", 2));
        Assert.Equal("OP", SceneMgr.GetInstance().GetPrevSceneName());
    }
}
