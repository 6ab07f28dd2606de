/*
 * StaffCreditTests plays the ending scene: credit sprites are shown in sequence behind a fade
 * panel, then the camera moves to CameraEndPos, the book animator enters Close and Title loads.
 * SmallBehaviourTests builds many small components in one Stage1 scene, runs one second and checks
 * each one's effect, then a key-triggered step, and finally checks StateMachine call ordering with
 * a logging state. All timing comes from Host.Run, so the ranges below are in simulated seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StaffCreditTests
{
    [Fact]
    public void CreditsShowInOrderThenTheCameraMovesTheBookClosesAndTheTitleLoads()
    {
        // Seventeen named test sprites, credit0 to credit16, are given to StaffCredit in order.
        Sprite[] sprites = Enumerable.Range(0, 17).Select(i => Host.Sprite("credit" + i)).ToArray();
        Stage.Boot("ED", () =>
        {
            new GameObject("book4").AddComponent<Animator>();
            new GameObject("Image").AddComponent<Image>();
            var panel = new GameObject("FadePanel");
            panel.AddComponent<Image>().color = Color.black;
            panel.AddComponent<FadeController>();
            var end = new GameObject("CameraEndPos").transform;
            end.position = new Vector3(0, 5, 10);
            end.rotation = Quaternion.Euler(0, 90, 0);
            Host.Set(new GameObject("Main Camera").AddComponent<StaffCredit>(), "sprites", sprites);
        });
        Image image = GameObject.Find("Image").GetComponent<Image>();
        Image panelImage = GameObject.Find("FadePanel").GetComponent<Image>();
        // The first credit is up as soon as the scene boots, and half a second in the fade panel
        // is about half opaque.
        Assert.Same(sprites[0], image.sprite);
        Host.Run(0.5f);
        Assert.InRange(panelImage.color.a, 0.4f, 0.6f);
        // By 7 s the fade-out has closed over the first credit, taking alpha above 0.7.
        Host.Run(6.5f);
        Assert.True(panelImage.color.a > 0.7f, "the fade-out closes the first credit");

        var shown = new List<Sprite> { sprites[0] };
        // Records every sprite change for up to 90 s until the last credit appears; only changes
        // are added, so a sprite shown for many frames counts once.
        Assert.True(Host.RunUntil(() =>
        {
            if (image.sprite != shown.Last()) shown.Add(image.sprite);
            return image.sprite == sprites[16];
        }, 90));
        // The expected order never shows sprites 6, 8, 10, 12 or 14.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 7, 9, 11, 13, 15, 16 }.Select(i => sprites[i]), shown);

        Transform camera = GameObject.Find("Main Camera").transform;
        // After the last credit the image fades to 0 within 6 s, then the camera must settle
        // within 0.001 units and 0.1 degrees of the end marker within 3 s more.
        Assert.True(Host.RunUntil(() => image.color.a == 0, 6));
        Assert.True(Host.RunUntil(() => Vector3.Distance(camera.position, new Vector3(0, 5, 10)) < 0.001f, 3));
        Assert.True(Quaternion.Angle(camera.rotation, Quaternion.Euler(0, 90, 0)) < 0.1f);
        Host.Run(0.1f);
        Assert.True(GameObject.Find("book4").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Close"));
        // Title is expected only between 4.5 and 5.5 s after the book starts closing.
        Host.Run(4.5f);
        Assert.Equal("ED", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 1));
    }
}

public class SmallBehaviourTests
{
    /// <summary>
    /// Creates a new object with the given name and returns only the added component.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void EachSmallBehaviourDoesWhatItsUpdateSays()
    {
        Stage.Boot("Stage1", () =>
        {
            // With ry set to 90 the object must end within 2 degrees of a 90 degree yaw after one
            // second.
            Host.Set(Add<Rotater>("Rotater"), "ry", 90f);
            Add<FirstPoint>("FirstPoint").transform.position = new Vector3(1, 2, 3);
            var fading = new GameObject("Fading");
            fading.AddComponent<MeshRenderer>();
            // At speed 200 the Fading object is expected to be destroyed within the one-second
            // run.
            fading.AddComponent<FadeOutAlpha>().speed = 200;
            var root = new GameObject("CaptureRoot");
            // Caputure sits under CaptureRoot; with sizeUpScale (1, 1, 0) and maxSizex 1, the
            // whole CaptureRoot must be destroyed within the second.
            var capture = Add<Caputure>("Capture");
            capture.transform.SetParent(root.transform);
            capture.sizeUpScale = new Vector3(1, 1, 0);
            Host.Set(capture, "maxSizex", 1f);
            Add<Light>("Light").gameObject.AddComponent<LightControl>();
            // A new skybox material gives the rotation check a _Rotation property to write; it
            // must equal Time.time.
            RenderSettings.skybox = new Material();
            Add<WindCloud>("WindCloud");
            Add<ParticleGene>("ParticleGene").particlePlefab = new GameObject("Spark");
            new GameObject("FlexSourceActor");
            Add<FlexSourceActorController>("Flex");
            // SinTest drives the Blink image, whose red channel must read exactly 1.
            Host.Set(Add<SinTest>("Sin"), "image", Add<Image>("Blink"));
            Add<Test01>("Test01");
            // Test02 starts at scale 3 and must be back at Vector3.one; Test01 must reach x 30 and
            // Climber y 6.1, both to three decimals.
            Add<Test02>("Test02").transform.localScale = new Vector3(3, 3, 3);
            Add<ElrorelTest>("Climber");
        });
        Host.SetAxis("Horizontal", 0.5f);
        // FirstPoint is built at (1, 2, 3) and moved to the origin after boot; after a second it
        // is expected back at (1, 2, 3).
        GameObject.Find("FirstPoint").transform.position = Vector3.zero;
        Host.Run(1);
        Host.SetAxis("Horizontal", 0);

        Assert.True(Quaternion.Angle(GameObject.Find("Rotater").transform.rotation, Quaternion.Euler(0, 90, 0)) < 2);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("FirstPoint").transform.position);
        Assert.Null(GameObject.Find("Fading"));
        Assert.Null(GameObject.Find("CaptureRoot"));
        Assert.InRange(GameObject.Find("Light").GetComponent<Light>().intensity, 4, 5);
        Assert.Equal(Time.time, RenderSettings.skybox.GetFloat("_Rotation"));
        Assert.Equal(1, GameObject.Find("Blink").GetComponent<Image>().color.r);
        Assert.Equal(30f, GameObject.Find("Test01").transform.position.x, 3);
        Assert.Equal(Vector3.one, GameObject.Find("Test02").transform.localScale);
        Assert.Equal(6.1f, GameObject.Find("Climber").transform.position.y, 3);

        // F and G pressed together: one frame later a Spark clone exists and FlexSourceActor is
        // gone, and the Flex object must be gone after 8 more seconds.
        Host.SetKey(KeyCode.F, true);
        Host.SetKey(KeyCode.G, true);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Spark(Clone)"));
        Assert.Null(GameObject.Find("FlexSourceActor"));
        Host.Run(8);
        Assert.Null(GameObject.Find("Flex"));
    }

    /// <summary>
    /// A state whose owner is the log list itself, so each Enter, Update and Exit call appends its
    /// event and state name.
    /// </summary>
    class Counter : State<List<string>>
    {
        readonly string name;
        public Counter(List<string> log, string name) : base(log) { this.name = name; }
        public override void Enter() => owner.Add("enter " + name);
        public override void Update() => owner.Add("update " + name);
        public override void Exit() => owner.Add("exit " + name);
    }

    [Fact]
    public void StateMachineExitsTheOldStateBeforeEnteringTheNew()
    {
        var log = new List<string>();
        var machine = new StateMachine<List<string>>();
        var a = new Counter(log, "a");
        // Updating before any state is set must neither throw nor log anything.
        machine.Update();
        machine.ChangeState(a);
        machine.Update();
        machine.ChangeState(new Counter(log, "b"));
        // The old state's Exit runs before the new state's Enter, and nothing for b is updated
        // because the machine is not updated again.
        Assert.Equal(new[] { "enter a", "update a", "exit a", "enter b" }, log);
        // The current state is the b instance, not a.
        Assert.NotSame(a, machine.GetCurrentState);
    }
}
