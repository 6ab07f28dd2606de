/*
 * Drives the title scene built by Program.BuildTitle through simulated time and reads its state
 * back by object name and type. One test follows a start press from the fade-in through the book
 * animation and camera moves to the switch to the OP scene. The other presses too early, then
 * waits, and checks that the title, the camera and the music stay as they were.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Stage.Boot takes the builder as a delegate, so the scene objects exist only once it has run.
    /// </summary>
    static void Boot() => Stage.Boot("Title", Program.BuildTitle);
    /// <summary>
    /// Reads the alpha of the named object's Image; a missing object or Image throws rather than
    /// returning a value.
    /// </summary>
    static float Alpha(string name) => GameObject.Find(name).GetComponent<Image>().color.a;

    [Fact]
    public void PressingStartLeadsFromTheFadeInToTheNextScene()
    {
        Boot();
        // The panel starts nearly opaque and must clear within 2 s; the prompt must then reach
        // half alpha within 1 s more.
        Assert.True(Alpha("FadePanel") > 0.9f);
        Assert.True(Host.RunUntil(() => Alpha("FadePanel") <= 0, 2));
        Assert.True(Host.RunUntil(() => Alpha("PressStartButton") >= 0.5f, 1));

        Stage.Press("ButtonB");
        Assert.True(GameObject.Find("PushSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(Host.RunUntil(() => Alpha("PressStartButton") <= 0, 2));
        Assert.True(Alpha("TitleText") < 0.8f);

        TitleCamera camera = Object.FindObjectOfType<TitleCamera>();
        Assert.True(Host.RunUntil(() => camera.isbookanimation, 5));
        Assert.True(GameObject.Find("Book").GetComponent<Animator>().GetBool("book"));
        Assert.True(Host.RunUntil(() => camera.isbookfadeout, 2));
        // Each camera point is checked at its own moment: CameraPosition1 at the fade-out,
        // CameraPosition2 1.2 s later with the music below half volume, then CameraPosition3
        // within 1.5 s more, still in Title.
        Assert.True(Vector3.Distance(camera.transform.position, GameObject.Find("CameraPosition1").transform.position) < 0.01f);
        AudioSource music = GameObject.Find("TitleBGM").GetComponent<AudioSource>();
        Host.Run(1.2f);
        Assert.True(music.volume < 0.5f);
        Assert.True(Vector3.Distance(camera.transform.position, GameObject.Find("CameraPosition2").transform.position) < 0.01f);
        Assert.True(Host.RunUntil(() => Vector3.Distance(camera.transform.position, GameObject.Find("CameraPosition3").transform.position) < 0.01f, 1.5f));
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "OP", 2));
    }

    [Fact]
    public void NoPressOrAnEarlyPressChangesNothing()
    {
        Boot();
        // The press comes at 0.5 s, while the fade-in that the first test allows up to 2 s is
        // still running.
        Host.Run(0.5f);
        Stage.Press("ButtonB");
        Assert.False(Object.FindObjectOfType<PushSound>().pushCheck);
        Host.Run(10);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.False(Object.FindObjectOfType<TitleCamera>().isbookfadeout);
        Assert.Equal(1f, GameObject.Find("TitleBGM").GetComponent<AudioSource>().volume);

        // Holding A for one frame is enough to turn pushCheck on once the title is settled.
        Host.SetKey(KeyCode.A, true);
        Host.Frame();
        Assert.True(Object.FindObjectOfType<PushSound>().pushCheck);
    }
}
