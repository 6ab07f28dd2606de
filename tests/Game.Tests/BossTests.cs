/*
 * Drives the boss fight end to end. Build assembles the stage, the boss, three weak-point
 * crystals, the cut-in camera and the managers. Each test boots that scene, feeds it button
 * presses and run time, and then asserts on the boss state, the player state, the cameras and
 * scene changes. Shoot and BreakCrystal chain the inputs that strip a crystal's aura and then
 * carry the hand-holding pair onto it. LastAttack chains them through both leg crystals and the
 * head crystal to reach the final button mash. The boss property calls FindObjectOfType on every
 * read, so it finds the boss of whatever scene is loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossTests
{
    static Player player => StageScene.Player;
    static Girl girl => StageScene.Girl;
    static Boss boss => Object.FindObjectOfType<Boss>();

    /// <summary>
    /// Gets a named prefab object from Host and lets the caller add its components before handing
    /// it out, so Build can define each prefab inline.
    /// </summary>
    static GameObject Prefab(string name, System.Action<GameObject> fill)
    {
        var go = Host.Prefab(name);
        fill(go);
        return go;
    }

    /// <summary>
    /// Projectile prefab: a Rigidbody, a trigger sphere, an AudioSource and the script T. T's
    /// DeadEffect field gets a prefab named after the ball plus "Effect", for example
    /// "FrameBallEffect".
    /// </summary>
    static GameObject Ball<T>(string name) where T : Component => Prefab(name, go =>
    {
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<AudioSource>();
        Host.Set(go.AddComponent<T>(), "DeadEffect", Host.Prefab(name + "Effect"));
    });

    /// <summary>
    /// Builds a breakable crystal. The trigger box is 0.6 by 2 by 0.6 and is lifted by 1, so it
    /// spans y 0 to 2 above the crystal's position. The aura child's ParticleSystem is started
    /// here, so Shoot can wait for it to stop playing.
    /// </summary>
    static void WeakPoint(string name, Vector3 at, string aura)
    {
        var wp = new GameObject(name) { tag = "Crystal" };
        wp.transform.position = at;
        var box = wp.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.6f, 2, 0.6f);
        box.center = new Vector3(0, 1, 0);
        StageScene.Child(wp, aura, Vector3.zero).AddComponent<ParticleSystem>().Play();
        StageScene.Child(wp, "Crystal", Vector3.zero).AddComponent<MeshRenderer>();
        wp.AddComponent<WeakPoint>();
    }

    // The boss stage: the stage of StageScene with the boss 8 units ahead, its crystals, the cut-in camera and the managers.
    public static void Build()
    {
        StageScene.Build();
        StageScene.Child(GameObject.Find("Player"), "Circle.001", Vector3.zero).AddComponent<SkinnedMeshRenderer>();
        GameObject.Find("Player").AddComponent<PlayerColorChange>();
        // The ground box is 1 unit thick and centred at y -0.5, so its top is at y 0.
        var ground = new GameObject("Ground") { tag = "Ground" };
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        var b = new GameObject("Boss");
        // The boss starts 8 units ahead on z and is turned 180 degrees to face back toward the
        // origin. The first test expects it to drop below z 7.5 within one second.
        b.transform.position = new Vector3(0, 0, 8);
        b.transform.rotation = Quaternion.Euler(0, 180, 0);
        b.AddComponent<Animator>();
        b.AddComponent<UnityEngine.AI.NavMeshAgent>();
        StageScene.Child(b, "Boss_SE", Vector3.zero).AddComponent<AudioSource>();
        StageScene.Child(b, "Boss_Voice", Vector3.zero).AddComponent<AudioSource>();
        StageScene.Child(b, "FrameBallPos", new Vector3(0, 1, 0));
        var mesh = StageScene.Child(b, "BossMesh", Vector3.zero);
        mesh.AddComponent<SkinnedMeshRenderer>();
        var script = b.AddComponent<Boss>();
        Host.Set(script, "BossMesh", mesh);
        Host.Set(script, "FrameBall", Ball<FrameBall>("FrameBall"));
        var ereki = Ball<ErekiBall>("ErekiBall");
        // Only the ErekiBall prefab gets its speed set here (m_Speed 10); FrameBall keeps whatever
        // its script defaults to.
        Host.Set(ereki.GetComponent<ErekiBall>(), "m_Speed", 10f);
        Host.Set(script, "ErekiBall", ereki);
        Host.Set(script, "ShockWave", Prefab("ShockWave", go =>
        {
            go.AddComponent<Rigidbody>();
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<ShockWave>();
        }));
        // Each listed audio field on Boss gets a clip from Host.Clip under the same name.
        foreach (string clip in new[] { "AuraDisappearSE", "CoreBreakSE", "FloorStrikeSE", "ShockWaveSE", "Damage1Voice", "Damage2Voice", "DeathVoice",
            "Attack1Voice", "Attack2Voice", "Attack3_1Voice", "Attack3_2Voice", "Attack3_3Voice", "IdleVoice", "ConvulsingVoice", "RageVoice" })
            Host.Set(script, clip, Host.Clip(clip, 1));
        foreach (string c in new[] { "Collider_Leg_L", "Collider_Leg_R", "Collider_Arm_L", "Collider_Arm_R", "Collider_ForeArm_L", "Collider_ForeArm_R" })
            StageScene.Child(b, c, new Vector3(0, 20, 0)).AddComponent<CapsuleCollider>();
        // The hip aura and the crystals are loose scene objects, not children of the boss. The
        // legs are at x -2 and x 2 with z 3, and the head is at z 4. All three lie between the
        // origin and the boss at z 8.
        new GameObject("BossAuraHip").AddComponent<ParticleSystem>();
        WeakPoint("WeakPoint_L", new Vector3(-2, 0, 3), "BossAuraLeg");
        WeakPoint("WeakPoint_R", new Vector3(2, 0, 3), "BossAuraLeg");
        WeakPoint("WeakPoint_H", new Vector3(0, 0, 4), "BossAuraHead");

        var direction = new GameObject("DirectionCamera");
        direction.AddComponent<AudioSource>();
        var dc = direction.AddComponent<DirectionCamera>();
        var cutIn = StageScene.Child(direction, "directionCamera", Vector3.zero);
        // The cut-in camera child is tagged MainCamera. The first test expects Camera.main to
        // report it during the cut-in and "Main Camera" once the cut-in ends.
        cutIn.tag = "MainCamera";
        cutIn.AddComponent<Camera>();
        // Three smoke prefabs for the player and three for the boss, named with the suffixes 01 to
        // 03, for example DemoSmokePlayer02.
        Host.Set(dc, "playerSmokes", new[] { "01", "02", "03" }.Select(n => Host.Prefab("DemoSmokePlayer" + n)).ToArray());
        Host.Set(dc, "bossSmokes", new[] { "01", "02", "03" }.Select(n => Host.Prefab("DemoSmokeBoss" + n)).ToArray());
        Host.Set(dc, "audios", StageScene.Clips("Direction", 2));
        new GameObject("Sprite_B");
        new GameObject("ScreenMask").AddComponent<ScreenMask>();
        StageScene.Mask();
        var fade = new GameObject("FadePanel");
        fade.AddComponent<Image>().color = Color.black;
        fade.AddComponent<FadeController>();
        // Both leg auras are created here. The tests expect PlayerAuraLeg_L to be found only after
        // the left crystal breaks, and PlayerAuraLeg_R to stay unfound.
        new GameObject("PlayerAuraLeg_L");
        new GameObject("PlayerAuraLeg_R");
        // ED is the scene the winning test expects to be loaded after the boss dies.
        Host.Set(new GameObject("BossStageManager").AddComponent<BossStageManager>(), "sceneType", SceneType.ED);
    }

    /// <summary>
    /// The reload and game-over tests check that the active scene is still named BossStage
    /// afterwards.
    /// </summary>
    static void Boot() => Stage.Boot("BossStage", Build);

    static void Shoot(string weakPoint)
    {
        // Drops the crystal's y coordinate so that LookAt turns the player only around the
        // vertical axis.
        Vector3 at = GameObject.Find(weakPoint).transform.position;
        player.transform.LookAt(new Vector3(at.x, 0, at.z));
        Stage.Press("ButtonA");
        var aura = GameObject.Find(weakPoint).GetComponentInChildren<ParticleSystem>();
        // Stripping the aura must stop its particles within 2 s, and the player must be back in
        // PLAY within 1 s before anything else happens.
        Assert.True(Host.RunUntil(() => !aura.isPlaying, 2), "the water strips the aura");
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 1));
    }

    /// <summary>
    /// The crystal is stripped first, and contact follows only after the second ButtonB press has
    /// left the hands held (ikActive). The player is then moved onto the crystal, which must
    /// disappear within half a second.
    /// </summary>
    static void BreakCrystal(string name)
    {
        Stage.Press("ButtonB");
        Shoot(name);
        Stage.Press("ButtonB");
        Assert.True(player.ikActive);
        player.transform.position = GameObject.Find(name).transform.position;
        Assert.True(Host.RunUntil(() => GameObject.Find(name) == null, 0.5f));
    }

    [Fact]
    public void BreakingACrystalKnocksTheBossDownRunsTheCutInAndMovesOnTheCrystalState()
    {
        Boot();
        Assert.Equal(BossState.Move_1, boss.CurrentState);
        Host.Run(1);
        Assert.True(boss.transform.position.z < 7.5f, "the boss walks to the girl");

        BreakCrystal("WeakPoint_L");
        Assert.Equal(BossState.Knockdown_1, boss.CurrentState);
        var cut = Object.FindObjectOfType<DirectionCamera>();
        Assert.True(cut.IsDirectionBetween);
        Assert.Equal(1, player.bossdamagecounter);
        Assert.True(Host.RunUntil(() => GameObject.Find("directionCamera") != null, 1));
        Assert.Equal("directionCamera", Camera.main.name);
        Assert.True(Host.RunUntil(() => GameObject.Find("PlayerAuraLeg_L") != null, 2.5f), "the crystal state moves on");
        Assert.Null(GameObject.Find("PlayerAuraLeg_R"));
        Assert.True(Host.RunUntil(() => !cut.IsDirectionBetween, 4));
        Assert.Equal("Main Camera", Camera.main.name);
        Assert.True(Host.RunUntil(() => boss.CurrentState == BossState.Move_2, 3));
    }

    [Fact]
    public void TheCrystalStateSurvivesAReload()
    {
        Boot();
        BreakCrystal("WeakPoint_L");
        Host.Run(3);
        SceneMgr.GetInstance().ReloadScene();
        Host.Run(0.2f);
        Assert.Single(Object.FindObjectsOfType<BossStageManager>());
        Assert.Null(GameObject.Find("WeakPoint_L"));
        Assert.NotNull(GameObject.Find("WeakPoint_R"));
        Assert.Equal(BossState.Attack_2, boss.CurrentState);
        Assert.NotNull(GameObject.Find("PlayerAuraLeg_L"));
    }

    [Fact]
    public void EachAttackHitsThePlayerOrTheGirlAndGoes()
    {
        Boot();
        Stage.Press("ButtonB");
        boss.SendMessage("AttackImpact");
        Host.Frame();
        Assert.Equal(8, Object.FindObjectsOfType<FrameBall>().Length);
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.DEAD, 5), "a fireball kills the player");
        Assert.Equal(7, Object.FindObjectsOfType<FrameBall>().Length);

        Boot();
        Stage.Press("ButtonB");
        boss.SendMessage("FallBallStart");
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<ErekiBall>() != null, 1));
        Assert.True(Host.RunUntil(() => girl.m_GirlState == GirlState.DEATH, 15), "an electric ball reaches the girl");

        Boot();
        // Yaw 225 turns the boss 45 degrees away from facing straight down -z toward the origin.
        // From this pose the shock wave must still knock the player down and break the held hands.
        boss.transform.rotation = Quaternion.Euler(0, 225, 0);
        boss.SendMessage("Attack_3_L");
        Assert.NotNull(Object.FindObjectOfType<ShockWave>());
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.DOWN, 6), "the shock wave knocks the pair apart");
        Assert.False(player.ikActive);
    }

    /// <summary>
    /// Shared setup for both ending tests. It breaks both leg crystals, waits for Attack_3, then
    /// strips the head crystal and walks onto it. It calls Shoot directly rather than BreakCrystal
    /// because the head crystal is not expected to vanish. Reaching it must start
    /// LastAttackDirection within 0.5 s, with the cut-in running and the player in BOSSFAINAL.
    /// </summary>
    static void LastAttack()
    {
        Boot();
        BreakCrystal("WeakPoint_L");
        // Waiting for both Move_2 and the end of the first cut-in keeps the second break from
        // starting while that cut-in is still running.
        Assert.True(Host.RunUntil(() => boss.CurrentState == BossState.Move_2 && !Object.FindObjectOfType<DirectionCamera>().IsDirectionBetween, 8));
        BreakCrystal("WeakPoint_R");
        Assert.Equal(BossState.Knockdown_2, boss.CurrentState);
        Assert.True(Host.RunUntil(() => !Object.FindObjectOfType<DirectionCamera>().IsDirectionBetween, 6));
        Assert.True(Host.RunUntil(() => boss.CurrentState == BossState.Attack_3, 2));
        Stage.Press("ButtonB");
        Shoot("WeakPoint_H");
        Stage.Press("ButtonB");
        player.transform.position = GameObject.Find("WeakPoint_H").transform.position;
        Assert.True(Host.RunUntil(() => boss.CurrentState == BossState.LastAttackDirection, 0.5f));
        Assert.True(Object.FindObjectOfType<DirectionCamera>().IsDirectionBetween);
        Assert.Equal(PlayerState.BOSSFAINAL, player.m_PlayerState);
    }

    [Fact]
    public void MashingButtonBWinsAndTheClearGoesToTheEnding()
    {
        LastAttack();
        // Presses ButtonB up to 40 times and stops as soon as the cut-in ends. Then the boss must
        // die within 3 s, ED must load within 2 s, and no BossStageManager may be left.
        for (int i = 0; i < 40 && Object.FindObjectOfType<DirectionCamera>().IsDirectionBetween; i++) Stage.Press("ButtonB");
        Assert.False(Object.FindObjectOfType<DirectionCamera>().IsDirectionBetween);
        Assert.True(Host.RunUntil(() => boss.IsDead, 3));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "ED", 2));
        Assert.Null(Object.FindObjectOfType<BossStageManager>());
    }

    [Fact]
    public void TooSlowAMashFailsAndTheGameOverReloads()
    {
        LastAttack();
        // Keeps the old player, because after the reload the player property resolves to a new
        // object; that change is what the test waits for.
        Player first = player;
        // Two presses half a second apart are too slow. The player must die within 8 s, and the
        // reloaded BossStage must start the boss in Idle_3.
        Stage.Press("ButtonB");
        Host.Run(0.5f);
        Stage.Press("ButtonB");
        Assert.True(Host.RunUntil(() => first.m_PlayerState == PlayerState.DEAD, 8));
        Assert.True(Host.RunUntil(() => player != first, 3));
        Assert.Equal("BossStage", SceneManager.GetActiveScene().name);
        Assert.Equal(BossState.Idle_3, boss.CurrentState);
    }
}
