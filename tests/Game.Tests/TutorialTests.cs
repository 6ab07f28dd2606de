/*
 * Plays the tutorial scenes in simulated time and reads their state back through scene objects
 * found by name and type. Build layers the tutorial objects on StageScene.Build, and RunLessons
 * walks the shared opening lessons used by two tests. The other tests build reduced stages for a
 * retry after the girl's death and for the two tutorial player variants. Each run ends in an
 * asserted scene name, a player state or a position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Both lookups search the scene on every access, so they see objects that are built or
    /// reloaded later.
    /// </summary>
    static Player player => StageScene.Player;
    static TutorialManager tutorial => Object.FindObjectOfType<TutorialManager>();

    /// <summary>
    /// A black panel whose alpha gives its starting cover: 0 is clear, 1 is opaque.
    /// </summary>
    static T Panel<T>(string name, float alpha) where T : Component => StageScene.Panel<T>(name, new Color(0, 0, 0, alpha));

    // The first tutorial: tips, the target to shoot, the narration, the girl, the tutorial enemy and the fades.
    static void Build()
    {
        StageScene.Build();
        Object.FindObjectOfType<TutorialManager>().isTutorial = true;
        // StageScene.Build leaves the collider 100 below the stage. Here it moves 4 ahead of the
        // player, and its 1×2×1 trigger, centred at y 1, spans y 0 to 2, across the line from the
        // muzzle at (0, 1, 0.6).
        var target = GameObject.Find("TutorialCollider");
        target.transform.position = new Vector3(0, 0, 4);
        var box = target.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1, 2, 1);
        box.center = new Vector3(0, 1, 0);
        var flower = new GameObject("Flower");
        flower.transform.position = new Vector3(0, 0, 100);
        flower.AddComponent<BoxCollider>();
        flower.AddComponent<TutotialFlower>();

        var tips = Panel<TipsUIFade>("Tips", 0);
        tips.gameObject.AddComponent<RectTransform>();
        Host.Set(tips, "fadeInspeed", 0.5f);
        Host.Set(tips, "fadeOutspeed", 0.5f);
        // RunLessons later asserts that SE is gone once the tips have faded.
        new GameObject("SE");
        new GameObject("SE_2");
        var fade = Panel<TutorialFade>("TutorialFade", 0);
        Host.Set(fade, "fadeSpeed", 0.2f);
        GameObject.Find("Player").AddComponent<PlayerPosChange>();
        new GameObject("ScreenMaskTutorial").AddComponent<ScreenMaskTutorial>();
        StageScene.Mask();

        // The fade panel starts fully opaque; the goal and flower both sit 100 ahead.
        Panel<FadeController>("FadePanel", 1);
        StageScene.GoalAt(new Vector3(0, 0, 100));
        new GameObject("StageManager_Tutorial").AddComponent<StageManager_Tutorial>();
        var deathTips = Panel<DeathTips>("DeathTips", 0);
        Host.Set(deathTips, "DeathSE", new GameObject("DeathSE"));

        // EDTutorial gets the gate, and the first test waits for the gate to be destroyed.
        var gate = new GameObject("Gate");
        new GameObject("GoalCamera");
        new GameObject("EDTutorial").AddComponent<EDTutorial>().gate = gate;
        // The scene names set here are the ones the tests wait for: Tutorial02 after the enemy's
        // death, TutorialDemo after the hand, and Tutorial for the retry.
        Host.Set(Panel<TutorialEndFade>("TutorialEndFade", 0), "stagename_", "Tutorial02");
        Host.Set(Panel<DemoTransition>("DemoTransition", 0), "stagename_", "TutorialDemo");
        Panel<GirlDeathFade>("GirlDeathFade", 0).stagename = "Tutorial";
        var enemy = StageScene.Enemy<Enemy_Tutorial, EnemyAlpha_Tutorial>(new Vector3(0, 0, 30));
        enemy.GetComponent<Enemy_Tutorial>().tutorialSceneCanDead = true;
        // StageScene.Enemy turns the enemy toward the origin; the identity rotation turns it back
        // to face +z, away from the player.
        enemy.transform.rotation = Quaternion.identity;
    }

    static void Boot() => Stage.Boot("Tutorial", Build);

    static void RunLessons()
    {
        var tips = Object.FindObjectOfType<TipsUIFade>();
        Image tipsImage = tips.GetComponent<Image>();
        // The order matters: tips in, tips out, the shot, narration, then the hand lesson, each
        // waited on before the next input.
        Assert.False(player.ikActive);
        Assert.True(Host.RunUntil(() => tipsImage.color.a >= 1, 3), "the tips fade in");
        Assert.Equal(PlayerState.IDLE, player.m_PlayerState);
        Assert.True(Host.RunUntil(() => tips.TipsFadeEnd, 8), "the tips fade out");
        Assert.Null(GameObject.Find("SE"));
        Assert.Equal(PlayerState.PLAY, player.m_PlayerState);

        // The shot travels toward the collider 4 ahead; isHit must turn true within 2 s.
        Stage.Press("ButtonA");
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<TutorialCollider>().isHit, 2), "the shot hits the target");
        Host.Run(0.2f);
        Assert.True(tutorial.TutorialSwitch);
        // After 0.2 s the top bar is still within 41 of its 251 resting place, so it has not yet
        // slid all the way.
        Assert.True(GameObject.Find("ScreenMask_top").GetComponent<RectTransform>().anchoredPosition.y > 210, "the bars slide in step by step");
        Assert.Equal(PlayerState.IDLE, player.m_PlayerState);
        Assert.True(Host.RunUntil(() => GameObject.Find("Narration0") != null, 1.5f), "the narration plays");
        Assert.True(Host.RunUntil(() => GameObject.Find("Zimaku") != null, 1));
        Assert.True(Host.RunUntil(() => tutorial.isFadeStart, 6));
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 2), "the narration frees the player");
        // The player is still at the origin: he has not moved during the lessons.
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
        Assert.True(Host.RunUntil(() => tutorial.GIRLHANDTUTORIAL, 3));
        Assert.False(tutorial.TutorialSwitch);
    }

    [Fact]
    public void TheLessonsRunInOrderAndTheDeadEnemyEndsTheTutorial()
    {
        Boot();
        // DemoTransition is off, so the later ButtonB hand press does not start the demo, unlike
        // in the hand-lesson test.
        Object.FindObjectOfType<DemoTransition>().enabled = false;
        RunLessons();

        GameObject enemy = GameObject.Find("Enemy");
        // At z 5.5 the enemy is inside the 6-unit lock-on trigger around the player before the
        // shot.
        enemy.transform.position = new Vector3(0, 0, 5.5f);
        Stage.Press("ButtonA");
        Assert.True(Host.RunUntil(() => enemy.GetComponent<EnemyAlpha_Tutorial>().visibleState == VisibleState.Visible, 2));
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 1));
        Stage.Press("ButtonB");
        Assert.True(player.ikActive);
        // Moving the enemy to 0.5 ahead, with tutorialSceneCanDead set in Build, must kill it
        // within 0.5 s, remove the gate, and reach Tutorial02 within 25 s.
        enemy.transform.position = new Vector3(0, 0, 0.5f);
        Assert.True(Host.RunUntil(() => enemy.GetComponent<Enemy_Tutorial>().GetIsDead, 0.5f));
        Assert.True(Host.RunUntil(() => GameObject.Find("Gate") == null, 0.5f));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Tutorial02", 25));
    }

    [Fact]
    public void TakingTheGirlsHandInTheHandLessonStartsTheDemo()
    {
        Boot();
        RunLessons();
        Stage.Press("ButtonB");
        Assert.True(player.TutorialDemo);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialDemo", 25));
    }

    [Fact]
    public void TheGirlsDeathOffersTheRetry()
    {
        // Counting builder calls shows when Stage.Boot reloads the scene.
        int builds = 0;
        Stage.Boot("Tutorial", () => { builds++; Build(); });
        var girl = StageScene.Girl;
        // The extra enemy stands 0.6 ahead of the girl, at her reach, and is retagged
        // EnemyTutorial.
        var enemy = StageScene.Enemy(new Vector3(1, 0, 0.6f));
        enemy.tag = "EnemyTutorial";
        Assert.True(Host.RunUntil(() => girl.SceneTradision, 0.5f));
        Assert.Equal(GirlState.DEATH, girl.m_GirlState);
        // Three seconds after her death there is still only one build, so the reload waits for the
        // press.
        Host.Run(3);
        Assert.Equal(1, builds);
        Stage.Press("ButtonB");
        Assert.True(Host.RunUntil(() => builds == 2, 2), "ButtonB reloads the tutorial");
    }

    [Fact]
    public void TheTutorialHeroWalksAtHisSpeedWithTheRainLeftEmpty()
    {
        Stage.Boot("Tutorial", () =>
        {
            StageScene.Build();
            var hero = new GameObject("Player_Tutorial") { tag = "Player" };
            hero.AddComponent<Rigidbody>();
            hero.AddComponent<AudioSource>();
            hero.AddComponent<Animator>();
            hero.AddComponent<Player_Tutorial>();
            // The anchor children sit one unit up; the lowercase rain object stands in for the
            // rain.
            foreach (string n in new[] { "ResetCameraPosition", "SlopeRayPoint", "HeadRayPoint" }) StageScene.Child(hero, n, Vector3.up);
            var sister = new GameObject("Girl_Tutorial");
            sister.transform.position = new Vector3(1, 0, 0);
            sister.AddComponent<Rigidbody>();
            sister.AddComponent<AudioSource>();
            sister.AddComponent<Animator>();
            sister.AddComponent<Girl_Tutorial>();
            new GameObject("rain");
        });
        Transform hero = GameObject.Find("Player_Tutorial").transform;
        Stage.Press("ButtonB");
        Host.Run(0.3f);
        // The girl is at +x, so looking at the hero means facing Vector3.left.
        Assert.True(Vector3.Angle(GameObject.Find("Girl_Tutorial").transform.forward, Vector3.left) < 5, "held still, she keeps looking at him");
        // One second of full forward input must land him between z 2.1 and 2.4.
        Host.SetAxis("Vertical", 1);
        Host.Run(1);
        Host.SetAxis("Vertical", 0);
        Assert.InRange(hero.position.z, 2.1f, 2.4f);
    }

    [Fact]
    public void TheSecondTutorialPlayerFiresThroughItsOwnWaterGun()
    {
        Stage.Boot("Tutorial", () =>
        {
            // A reduced stage without StageScene.Build: the manager is untagged, and the bullet
            // prefab gets no components.
            var boy = new GameObject("Player") { tag = "Player" };
            boy.AddComponent<Rigidbody>();
            boy.AddComponent<AudioSource>();
            boy.AddComponent<Animator>();
            boy.AddComponent<CapsuleCollider>();
            boy.AddComponent<PlayerTutorialH>();
            new GameObject("RainManager");
            boy.AddComponent<PlayerSound>().sounds = StageScene.Clips("PlayerVoice", 8);
            var gun = boy.AddComponent<PlayerBullet_T>();
            gun.works = 0.07f;
            gun.waterBullet_Prefab = Host.Prefab("WaterBullet");
            foreach (string n in new[] { "ResetCameraPosition", "SlopeRayPoint", "HeadRayPoint", "PlayerBullet" }) StageScene.Child(boy, n, Vector3.up);
            var girl = new GameObject("Girl") { tag = "Girl" };
            girl.transform.position = new Vector3(3, 0, 0);
            girl.AddComponent<Animator>();
            girl.AddComponent<Rigidbody>();
            girl.AddComponent<AudioSource>();
            girl.AddComponent<CapsuleCollider>();
            girl.AddComponent<GirlTutorialH>();
            StageScene.Child(girl, "Mesh", Vector3.zero).AddComponent<SkinnedMeshRenderer>();
            new GameObject("GirlFlash").AddComponent<GirlFlash>();
            girl.AddComponent<GirlSound>().sounds = StageScene.Clips("GirlVoice", 5);
            new GameObject("PlayerCamera");
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            new GameObject("EnemyManager").AddComponent<EnemyManager>();
            StageScene.Lessons();
        });
        Stage.Press("ButtonA");
        var boy = Object.FindObjectOfType<PlayerTutorialH>();
        // ButtonA switches the state to WATER at once. The shot shows up under Unity's clone name
        // within 1 s, and the state returns to PLAY.
        Assert.Equal(PlayerStateH.WATER, boy.m_PlayerState);
        Assert.True(Host.RunUntil(() => GameObject.Find("WaterBullet(Clone)") != null, 1));
        Assert.True(Host.RunUntil(() => boy.m_PlayerState == PlayerStateH.PLAY, 1));

        Transform girl = GameObject.Find("Girl").transform;
        // The girl, built 3 away, is moved to x 1 before the ButtonB press; hand IK is then
        // expected on.
        girl.position = new Vector3(1, 0, 0);
        Stage.Press("ButtonB");
        Host.Run(0.3f);
        Assert.True(boy.ikActive);
        Assert.True(Vector3.Angle(girl.forward, Vector3.left) < 5, "held still, she keeps looking at him");
    }
}
