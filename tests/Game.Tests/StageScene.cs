// Test helper: builds a stage the way the stage scripts look it up (names, tags, inspector values).
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class StageScene
{
    /// <summary>
    /// Names are numbered from 0, so Clips("GirlVoice", 5) yields GirlVoice0 to GirlVoice4; a count
    /// of 0 gives an empty array.
    /// </summary>
    public static AudioClip[] Clips(string name, int count) =>
        Enumerable.Range(0, count).Select(i => Host.Clip(name + i, 1)).ToArray();

    /// <summary>
    /// SetParent with false keeps the local frame, so the given position is an offset from the
    /// parent rather than a world position.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector3 local)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = local;
        return go;
    }

    // A full-screen image of that colour, carrying the fade or tips script T.
    public static T Panel<T>(string name, Color color) where T : Component
    {
        // The Image is added before T, so T's Awake, which Unity runs inside AddComponent, already
        // finds it; the panel is not parented to any canvas.
        var go = new GameObject(name);
        go.AddComponent<Image>().color = color;
        return go.AddComponent<T>();
    }

    // The stage goal: a trigger box the player walks into.
    public static Goal GoalAt(Vector3 at)
    {
        var goal = new GameObject("Goal");
        goal.transform.position = at;
        goal.AddComponent<BoxCollider>().isTrigger = true;
        return goal.AddComponent<Goal>();
    }

    /// <summary>
    /// The capsule is centred at y 1 with height 1.8, so it spans y 0.1 to 1.9. T is added after
    /// the collider so it can find the collider on Awake.
    /// </summary>
    static T Capsule<T>(GameObject go) where T : Component
    {
        var c = go.AddComponent<CapsuleCollider>();
        c.center = new Vector3(0, 1, 0);
        c.radius = 0.3f;
        c.height = 1.8f;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The Image sits at the parent's origin; callers add the overlay script to the returned
    /// object.
    /// </summary>
    static GameObject Overlay(GameObject canvas, string name)
    {
        var go = Child(canvas, name, Vector3.zero);
        go.AddComponent<Image>();
        return go;
    }

    // The player at the origin facing +z, the girl one unit to his right, the camera rig behind,
    // the managers, the HUD, and the enemies given (none by default).
    public static void Build(params Vector3[] enemies)
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var p = Capsule<Player>(player);
        p.moveSpeed = 1;
        p.sound01 = Host.Clip("HandShake", 1);
        p.sound02 = Host.Clip("PlayerDeath", 1);
        // Members that are not assigned directly go through Host.Set by their name as a string.
        Host.Set(p, "m_HandShakeEffect", Host.Prefab("HandShakeEffect"));
        Host.Set(p, "m_DeathEffect", Host.Prefab("DeathEffect"));
        player.AddComponent<PlayerSound>().sounds = Clips("PlayerVoice", 8);
        var bullet = player.AddComponent<PlayerBullet>();
        bullet.works = 0.07f;
        bullet.sound01 = Host.Clip("Water", 1);
        // The bullet prefab gets its tag, a 0.2 sphere collider, a body, speed 8 and homing 5
        // before PlayerBullet receives it.
        var water = Host.Prefab("WaterBullet");
        water.tag = "WaterBullet";
        water.AddComponent<SphereCollider>().radius = 0.2f;
        water.AddComponent<Rigidbody>();
        var wb = water.AddComponent<WaterBullet>();
        wb.speed = 8;
        wb.homing = 5;
        bullet.waterBullet_Prefab = water;
        // Anchor points are offsets in the player's frame; facing +z, PlayerBullet at (0, 1, 0.6)
        // sits ahead of the capsule, whose radius is 0.3.
        Child(player, "PlayerLookPoint", new Vector3(0, 1.5f, 0));
        Child(player, "ResetCameraPosition", new Vector3(0, 2, -3));
        Child(player, "SlopeRayPoint", new Vector3(0, 0.2f, 0.3f));
        Child(player, "HeadRayPoint", new Vector3(0, 1.8f, 0));
        Child(player, "PlayerBullet", new Vector3(0, 1, 0.6f));
        var playerHand = Child(player, "RightHand", new Vector3(0.3f, 1, 0));
        var target = Child(player, "EnemyTarget", Vector3.zero);
        // Layer 2 is Unity's built-in Ignore Raycast layer; the trigger gives the lock-on a reach
        // of 6 around the player.
        target.layer = 2;
        var lockOn = target.AddComponent<SphereCollider>();
        lockOn.isTrigger = true;
        lockOn.radius = 6;
        target.AddComponent<EnemyTarget>();

        var girl = new GameObject("Girl") { tag = "Girl" };
        girl.transform.position = new Vector3(1, 0, 0);
        girl.AddComponent<Rigidbody>();
        girl.AddComponent<AudioSource>();
        girl.AddComponent<Animator>();
        // Both run sounds are root objects, not children of the girl or the player.
        new GameObject("GirlRunSound").AddComponent<AudioSource>();
        new GameObject("PlayerRunSound").AddComponent<AudioSource>();
        var g = Capsule<Girl>(girl);
        Host.Set(g, "GirlPos", new Vector3(0.6f, 0, -0.2f));
        // With the girl unrotated at x 1, her left hand is at world (0.7, 1, 0) and his right hand
        // at (0.3, 1, 0), 0.4 apart.
        g.m_LeftHand = Child(girl, "LeftHand", new Vector3(-0.3f, 1, 0)).transform;
        p.m_RightHand = playerHand.transform;
        girl.AddComponent<GirlSound>().sounds = Clips("GirlVoice", 5);
        Child(girl, "GirlLookPoint", new Vector3(0, 1, 0));
        Child(girl, "Mesh", Vector3.zero).AddComponent<SkinnedMeshRenderer>();
        var flash = new GameObject("GirlFlash").AddComponent<GirlFlash>();
        // The chained assignment sets both speeds to 20.
        flash.upSpeed = flash.downSpeed = 20;

        var rig = new GameObject("PlayerCamera");
        var pc = rig.AddComponent<PlayerCamera>();
        pc.moveSpeed = 90;
        pc.slerpTime = 0.3f;
        // Tagged MainCamera, this camera is the one Camera.main returns; it sits 2 up and 4 behind
        // the rig.
        var camera = Child(rig, "Main Camera", new Vector3(0, 2, -4));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var manager = new GameObject("EnemyManager") { tag = "EnemyManager" };
        var em = manager.AddComponent<EnemyManager>();
        em.notRespown = false;
        em.visibleChangeWaitTime = 1; em.fadeWaitTime = 10; em.halfVisibleAlpha = 0.3f; em.recoverTime = 3;
        em.respownWaitTime = 2; em.chasingTime = 3; em.draggedRespawnWaitTime = 2; em.vigilanceWaitTime = 0.5f;
        em.vigilanceRotationSpeed = 5; em.afraidDistance = 2; em.dragDistance = 0.8f; em.dragDepth = 1;
        em.dragRotationSpeed = 10; em.pullSpeed = 2; em.pullLimit = 0.3f;
        em.dragEffect = Host.Prefab("DragEffect");
        em.dragEffect.AddComponent<BlackHole>().speed = 10;
        em.deadEffect = Host.Prefab("DeadEffect");
        em.audioClips = Clips("EnemySE", 5);
        em.voiceClips = Clips("EnemyVoice", 7);
        // Enemies are built after the manager exists; each gets no destinations and so its own
        // Stay point.
        foreach (Vector3 at in enemies) Enemy(at);

        var rain = new GameObject("RainManager");
        rain.AddComponent<RainManager>();
        // The three Rain objects are empty root objects.
        p.m_Rain = rain;
        foreach (string r in new[] { "Rain01", "Rain02", "Rain03" }) new GameObject(r);
        var drop = Host.Prefab("RainDrop");
        drop.tag = "RainDrop";
        drop.AddComponent<Image>();
        drop.AddComponent<CircleCollider2D>();
        drop.AddComponent<RainDrop>();
        var dropCanvas = new GameObject("RainDropCanvas");
        var generator = dropCanvas.AddComponent<RainDropGenerator>();
        // The generator's drop prefab and its spawn interval, between 0.1 and 0.2, are set by
        // name.
        Host.Set(generator, "RainDrop", drop);
        Host.Set(generator, "SpawnTimerMax", 0.2f);
        Host.Set(generator, "SpawnTimerMin", 0.1f);

        PauseMenu();
        Lessons();
        new GameObject("TutorialPoint1").transform.position = new Vector3(0, 3, -5);
        // The collider starts 100 units below the stage; the tutorial build moves it into the line
        // of fire. Find returns the object just created here.
        new GameObject("TutorialCollider").transform.position = new Vector3(0, -100, 0);
        GameObject.Find("TutorialCollider").AddComponent<TutorialCollider>();

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        // The player and girl overlays share the Overlay group that ActiveSwitch receives. The
        // water and push overlays sit directly on the canvas, outside that group.
        var hud = Child(canvas, "Overlay", Vector3.zero);
        var po = Overlay(hud, "PlayerOverlay").AddComponent<PlayerOverlay>();
        po.m_target = player.transform; po.fadeSpeed = 0.5f; po.noactivespeed = 0.5f;
        var go = Overlay(hud, "GirlOverlay").AddComponent<GirlOverlay>();
        go.m_target = girl.transform; go.fadeSpeed = 0.5f; go.noactivespeed = 0.5f;
        var wo = Overlay(canvas, "WaterOverlay").AddComponent<WaterOverlay>();
        wo.m_target = player.transform; wo.fadeSpeed = 0.5f; wo.noactivespeed = 0.5f;
        var push = Overlay(canvas, "ButtonPushOverlay");
        push.AddComponent<ButtonPushOverlay>().m_target = girl.transform;
        canvas.AddComponent<ButtonPushActive>().m_GirlObject = push;
        Host.Set(canvas.AddComponent<ActiveSwitch>(), "m_Overlay", hud);
    }

    // An enemy facing the origin: body and eye meshes, a solid body and a larger trigger.
    public static GameObject Enemy(Vector3 at, params Transform[] destinations) =>
        Enemy<Enemy, EnemyAlpha>(at, destinations);

    /// <summary>
    /// LookAt keeps the target at the enemy's own height, so the turn is level. The solid capsule
    /// has radius 0.4 and the trigger radius 0.6, both centred at y 1. TAlpha and EnemyEyeFade are
    /// added before TEnemy, so they exist when its Awake runs.
    /// </summary>
    public static GameObject Enemy<TEnemy, TAlpha>(Vector3 at, params Transform[] destinations)
        where TEnemy : Component where TAlpha : Component
    {
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.transform.position = at;
        enemy.transform.LookAt(new Vector3(0, at.y, 0));
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        var body = enemy.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.4f;
        var reach = enemy.AddComponent<SphereCollider>();
        reach.isTrigger = true;
        reach.center = new Vector3(0, 1, 0);
        reach.radius = 0.6f;
        Child(enemy, "Circle.001", Vector3.zero).AddComponent<SkinnedMeshRenderer>();
        var eye = Child(enemy, "Eye", new Vector3(0, 1.6f, 0.3f));
        eye.AddComponent<SkinnedMeshRenderer>();
        enemy.AddComponent<TAlpha>();
        var eyeFade = enemy.AddComponent<EnemyEyeFade>();
        eyeFade.enemyMesh = eye;
        eyeFade.speed = 1;
        eyeFade.intensity = 2;
        var e = enemy.AddComponent<TEnemy>();
        // EyePoint at z 0.65 lies just past the 0.6 trigger, in front of the body.
        Host.Set(e, "eyePoint", Child(enemy, "EyePoint", new Vector3(0, 1.5f, 0.65f)).transform);
        // Each tuple sets one float member by name: 8, 45, 1, 2 and 3.
        foreach (var (field, value) in new[] { ("viewDistance", 8f), ("viewAngle", 45f), ("normalSpeed", 1f), ("chaseSpeed", 2f), ("rotateSpeed", 3f) })
            Host.Set(e, field, value);
        // With no destinations, a Stay point at the enemy's own spot carries the single action
        // "Wait#1000". Only the local array is replaced.
        if (destinations.Length == 0)
        {
            var stay = new GameObject("Stay");
            stay.transform.position = at;
            stay.AddComponent<Destination>().actionList.Add("Wait#1000");
            destinations = new[] { stay.transform };
        }
        Host.Set(e, "destination", destinations);
        return enemy;
    }

    // The pause menu with its items, and the tutorial manager with its narration and subtitle objects.
    public static void PauseMenu()
    {
        var pause = new GameObject("PauseManager");
        pause.AddComponent<AudioSource>();
        var pm = pause.AddComponent<PauseManager>();
        pm.openPause = Host.Clip("PauseOpen", 1);
        pm.closePause = Host.Clip("PauseClose", 1);
        pm.selectPause = Host.Clip("PauseSelect", 1);
        var menu = new GameObject("PerPause");
        // The menu items are empty children of PerPause, placed at its origin.
        foreach (string n in new[] { "BackGame", "TitleBack", "Cursol", "Cursol2" }) Child(menu, n, Vector3.zero);
    }

    public static TutorialManager Lessons()
    {
        var tutorial = new GameObject("Tutorial").AddComponent<TutorialManager>();
        // Four narration objects, Narration0 to Narration3, are created at the root.
        tutorial.m_Narration = Enumerable.Range(0, 4).Select(i => new GameObject("Narration" + i)).ToArray();
        // The subtitle object is set by name; the manager is returned so callers can adjust it.
        Host.Set(tutorial, "zimaku", new GameObject("Zimaku"));
        return tutorial;
    }

    // The black bars a narration slides in, at their resting places.
    public static void Mask()
    {
        // Adding a RectTransform replaces the plain Transform; the bars rest 251 above and below
        // the centre.
        new GameObject("ScreenMask_top").AddComponent<RectTransform>().anchoredPosition = new Vector2(0, 251);
        new GameObject("ScreenMask_bottom").AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -251);
    }

    /// <summary>
    /// Each access searches the scene again and yields null when no such object exists.
    /// </summary>
    public static Player Player => Object.FindObjectOfType<Player>();
    public static Girl Girl => Object.FindObjectOfType<Girl>();

    /// <summary>
    /// The lambda captures the enemy positions, so Build gets them whenever Stage.Boot calls it.
    /// </summary>
    public static void Boot(params Vector3[] enemies) => Stage.Boot("Stage1", () => Build(enemies));
}
