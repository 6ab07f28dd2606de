/*
 * Builds stage scenes around StageScene with the builders below and walks the player forward on
 * the Vertical axis to check the opening fade, the goal and next-scene load, the death tips and
 * reload, the Stage2 narration, enemy memory and gate, and the Stage3 narration leading to
 * BossStage. Flow adds the fade panel, goal fade, goal, death tips and StageManager that the other
 * builders extend. Each test boots its own scene; where a test boots twice, objects are looked up
 * again afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageFlowTests
{
    static Player player => StageScene.Player;

    // The stage's fade, goal, death tips and manager, around the stage of StageScene.
    static void Flow(Vector3 goalAt, string next, bool stage3 = false)
    {
        // Adds an opaque FadeController panel, a transparent GoalFade that names the next scene,
        // the goal with its stage3 flag, transparent DeathTips with a DeathSE object, and a
        // StageManager.
        StageScene.Build();
        StageScene.Panel<FadeController>("FadePanel", Color.black);
        var fadeOut = StageScene.Panel<FadeOut>("GoalFade", new Color(0, 0, 0, 0));
        fadeOut.stagename = next;
        StageScene.GoalAt(goalAt).stage3 = stage3;
        var tips = StageScene.Panel<DeathTips>("DeathTips", new Color(1, 1, 1, 0));
        Host.Set(tips, "DeathSE", new GameObject("DeathSE"));
        new GameObject("StageManager").AddComponent<StageManager>();
    }

    /// <summary>
    /// Holds full forward input until the condition holds, failing after the given seconds, then
    /// releases the axis.
    /// </summary>
    static void WalkUntil(System.Func<bool> done, float seconds)
    {
        Host.SetAxis("Vertical", 1);
        Assert.True(Host.RunUntil(done, seconds));
        Host.SetAxis("Vertical", 0);
    }

    [Fact]
    public void TheStageFadesInAndTheGoalWithTheGirlLoadsTheNextScene()
    {
        // Goal at z 4, so walking forward reaches it quickly.
        Stage.Boot("Stage1", () => Flow(new Vector3(0, 1, 4), "Stage2"));
        Image fade = GameObject.Find("FadePanel").GetComponent<Image>();
        // The opening fade is about halfway at 0.5 s and the panel is disabled within another
        // second.
        Host.Run(0.5f);
        Assert.InRange(fade.color.a, 0.3f, 0.7f);
        Assert.True(Host.RunUntil(() => !fade.enabled, 1));
        Assert.True(player.ikActive);
        // The player starts holding the hand, so reaching the goal sets Player_isGoal; GoalFade
        // passes half opacity while Stage1 is still active, and Stage2 loads within a second
        // after.
        WalkUntil(() => Object.FindObjectOfType<StageManager>().Player_isGoal, 6);
        Assert.True(Host.RunUntil(() => GameObject.Find("GoalFade").GetComponent<Image>().color.a > 0.5f, 1));
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Stage2", 1));

        Stage.Boot("Stage2", () =>
        {
            StageScene.Build();
            StageScene.Panel<FadeController>("FadePanel", new Color(0, 0, 0, 0));
            StageScene.GoalAt(new Vector3(0, 1, 4));
            // This variant has a transparent FadePanel, and Scene_Stage2 sends the goal to Stage3.
            Host.Set(new GameObject("Scene").AddComponent<Scene_Stage2>(), "sceneType", SceneType.Stage3);
        });
        fade = GameObject.Find("FadePanel").GetComponent<Image>();
        Goal stage2Goal = Object.FindObjectOfType<Goal>();
        WalkUntil(() => stage2Goal.IsGoal, 6);
        // The panel passes 0.95 alpha before the scene changes, and Stage3 must follow within 0.5
        // s.
        Assert.True(Host.RunUntil(() => fade.color.a > 0.95f, 1.5f), "fades out first");
        Assert.Equal("Stage2", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Stage3", 0.5f));
    }

    [Fact]
    public void TheGoalWithoutTheGirlsHandDoesNothing()
    {
        Stage.Boot("Stage1", () => Flow(new Vector3(0, 1, 4), "Stage2"));
        // Letting go first means walking past the goal to z 5 and waiting 2 s must not trigger it.
        Stage.Press("ButtonB");
        WalkUntil(() => player.transform.position.z > 5, 6);
        Host.Run(2);
        Assert.False(Object.FindObjectOfType<Goal>().IsGoal);
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeathShowsTheTipsAndButtonBReloads()
    {
        // Goal at z 40, far out of reach, so only the death matters here.
        Stage.Boot("Stage1", () => Flow(new Vector3(0, 1, 40), "Stage2"));
        Player first = player;
        var tips = Object.FindObjectOfType<DeathTips>();
        // Letting go makes enemy contact fatal; after 1 s the tips have not stopped.
        Stage.Press("ButtonB");
        Host.Run(1);
        Assert.False(tips.isStop);
        StageScene.Enemy(new Vector3(0, 0, 0.4f));
        Assert.True(Host.RunUntil(() => player._PlayerDeathCheck, 1));
        // Once the tips stop they are fully opaque, and ButtonB reloads the stage: a new Player
        // instance appears while the scene name stays Stage1.
        Assert.True(Host.RunUntil(() => tips.isStop, 3));
        Assert.True(GameObject.Find("DeathTips").GetComponent<Image>().color.a >= 1);
        Stage.Press("ButtonB");
        Assert.True(Host.RunUntil(() => player != first, 3));
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each Text object is named after its own line, so tests can find it by that text.
    /// </summary>
    static Text[] Lines(params string[] lines) => lines.Select(l =>
    {
        var t = new GameObject(l).AddComponent<Text>();
        t.text = l;
        return t;
    }).ToArray();

    static void Mask()
    {
        new GameObject("ScreenMask").AddComponent<ScreenMask>();
        StageScene.Mask();
    }

    /// <summary>
    /// The goal is out of reach and respawning is off; two enemies stand at x 10 and -10, matching
    /// the two-entry isDead array on the respawn checker.
    /// </summary>
    static void Stage2()
    {
        Flow(new Vector3(0, 1, 40), "Stage3");
        Object.FindObjectOfType<EnemyManager>().notRespown = true;
        StageScene.Enemy(new Vector3(10, 0, 10));
        StageScene.Enemy(new Vector3(-10, 0, 10));
        Mask();
        var nare = new GameObject("NareStart");
        nare.AddComponent<AudioSource>();
        var ns = nare.AddComponent<NareStart>();
        ns.text = Lines("first line", "second line");
        // One second per line; the trigger sits at z 2 across the walking path, a 4 by 2 by 0.5
        // box.
        ns.narrationTime = new[] { 1f, 1f };
        var trigger = new GameObject("NareStartCollider");
        trigger.transform.position = new Vector3(0, 1, 2);
        trigger.AddComponent<BoxCollider>().size = new Vector3(4, 2, 0.5f);
        trigger.AddComponent<NareStartCollider>();
        new GameObject("NarePosition").transform.position = new Vector3(0, 3, 2);
        var gate = new GameObject("Gate");
        gate.AddComponent<ParticleSystem>().Play();
        // The gate has playing particles and a child GateWall collider, and the dead counter is
        // given the gate.
        StageScene.Child(gate, "GateWall", Vector3.zero).AddComponent<BoxCollider>();
        var counter = new GameObject("EnemyDeadCounter").AddComponent<Stage2_EnemyDeadCounter>();
        counter.gate = gate;
        new GameObject("GoalCamera");
        StageScene.Panel<Stage2GoalFade>("Stage2GoalFade", new Color(0, 0, 0, 0));
        var checker = new GameObject("RespawnChecker").AddComponent<Stage2_RespawnChecker>();
        checker.isDead = new bool[2];
        new GameObject("EnemyDestroy").AddComponent<Stage2_Enemy_Destroy>();
    }

    [Fact]
    public void Stage2NarrationShowsItsLinesInOrderAndFreesThePlayer()
    {
        Stage.Boot("Stage2", Stage2);
        // After 1.2 s of standing still neither narration line is shown.
        Host.Run(1.2f);
        var nare = Object.FindObjectOfType<NareStart>();
        Text first = GameObject.Find("first line").GetComponent<Text>(), second = GameObject.Find("second line").GetComponent<Text>();
        Assert.False(first.enabled || second.enabled);
        // Walking into the trigger sets isChack; one frame later the player is held in IDLE and
        // enemies stop updating.
        WalkUntil(() => nare.isChack, 3);
        Host.Frame();
        Assert.Equal(PlayerState.IDLE, player.m_PlayerState);
        Assert.False(Object.FindObjectOfType<EnemyManager>().isUpdate);
        Assert.True(Host.RunUntil(() => first.enabled, 2));
        // While the first line shows, the top mask bar sits at 201 to zero decimals.
        Assert.Equal(201, GameObject.Find("ScreenMask_top").GetComponent<RectTransform>().anchoredPosition.y, 0);
        Assert.False(second.enabled);
        // The second line replaces the first, then hides; the player stays IDLE until PLAY returns
        // within 2 s, the mask bar moves to 251 or above, enemies update again and the trigger is
        // destroyed.
        Assert.True(Host.RunUntil(() => second.enabled, 1.5f));
        Assert.False(first.enabled);
        Assert.True(Host.RunUntil(() => !second.enabled, 1.5f));
        Assert.Equal(PlayerState.IDLE, player.m_PlayerState);
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 2));
        Assert.True(GameObject.Find("ScreenMask_top").GetComponent<RectTransform>().anchoredPosition.y >= 251);
        Assert.True(Object.FindObjectOfType<EnemyManager>().isUpdate);
        Assert.Null(GameObject.Find("NareStartCollider"));
    }

    [Fact]
    public void Stage2RemembersDeadEnemiesAcrossAReloadAndOpensTheGateWhenAllAreDead()
    {
        Stage.Boot("Stage2", Stage2);
        var enemies = Object.FindObjectsOfType<Enemy>();
        // Killing enemy 0 marks isDead[0] on the next frame.
        enemies[0].Die(2, false, true);
        Host.Frame();
        Assert.True(Object.FindObjectOfType<Stage2_RespawnChecker>().isDead[0]);
        // After the reload the test expects the first enemy found to be the dead one, the other
        // alive, and the gate wall still solid.
        SceneMgr.GetInstance().ReloadScene();
        Host.Run(0.5f);
        enemies = Object.FindObjectsOfType<Enemy>();
        Assert.True(enemies[0].GetIsDead, "the dead enemy stays dead after the reload");
        Assert.False(enemies[1].GetIsDead);
        Assert.True(GameObject.Find("GateWall").GetComponent<Collider>().enabled);

        // Killing the last enemy disables the wall collider on the next frame and removes the
        // respawn checker one frame after that.
        enemies[1].Die(2, false, true);
        Host.Frame();
        Assert.False(GameObject.Find("GateWall").GetComponent<Collider>().enabled);
        Host.Frame();
        Assert.Null(Object.FindObjectOfType<Stage2_RespawnChecker>());
        // The gate particles must stop within 4 s and the Stage2 goal fade must finish within 8 s.
        Assert.True(Host.RunUntil(() => !GameObject.Find("Gate").GetComponent<ParticleSystem>().isPlaying, 4));
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<Stage2GoalFade>().fadeOutCheck, 8), "the goal fade closes");
    }

    static void Stage3()
    {
        // The goal leads to BossStage with stage3 set, and StageChangerBetaSt02 shares the
        // StageManager's object.
        Flow(new Vector3(0, 1, 4), "BossStage", true);
        Object.FindObjectOfType<StageManager>().gameObject.AddComponent<StageChangerBetaSt02>();
        new GameObject("Stage3_Nar").AddComponent<Stage3_Nar>();
        Mask();
        var start = new GameObject("StageStart");
        start.AddComponent<AudioSource>();
        // A single one-second narration line.
        var ss = start.AddComponent<StageStart>();
        ss.text = Lines("stage three");
        ss.narrationTime = new[] { 1f };
    }

    [Fact]
    public void Stage3NarrationRunsOnceAndItsGoalLeadsToTheBossStage()
    {
        Stage.Boot("Stage3", Stage3);
        Text line = GameObject.Find("stage three").GetComponent<Text>();
        // The line appears within 3 s; during it the player is IDLE and PauseOffState_ is set, and
        // within 4 s play resumes with the line hidden.
        Assert.True(Host.RunUntil(() => line.enabled, 3));
        Assert.Equal(PlayerState.IDLE, player.m_PlayerState);
        Assert.True(Object.FindObjectOfType<PauseManager>().PauseOffState_);
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 4));
        Assert.False(line.enabled);

        // Letting go and touching an enemy kills the player so the stage reloads.
        Stage.Press("ButtonB");
        StageScene.Enemy(new Vector3(0, 0, 0.4f));
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<DeathTips>().isStop, 4), "dies");
        Stage.Press("ButtonB");
        // Three seconds after the reload the narration has not returned and the player is already
        // in PLAY.
        Host.Run(3);
        Assert.False(GameObject.Find("stage three").GetComponent<Text>().enabled);
        Assert.Equal(PlayerState.PLAY, player.m_PlayerState);
        // The first Pause press must open the menu after the reload; the second closes it before
        // walking.
        Stage.Press("Pause");
        Assert.True(Object.FindObjectOfType<PauseManager>().PAUSEON, "the menu opens after the reload");
        Stage.Press("Pause");

        // Walking forward into the goal must load BossStage within 6 s.
        WalkUntil(() => SceneManager.GetActiveScene().name == "BossStage", 6);
    }
}
