/*
 * Tests the Stage1 pause menu. Opening it stops time, the player and the camera. The left stick
 * moves the cursor between Cursol and Cursol2, and ButtonB picks the highlighted entry. The menu
 * refuses to open during a tutorial or while PauseOffState_ is set. Boot gives Cursol an Image and
 * a PauseFade with fadeSpeed 0.1 so the test can watch the cursor blink.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    static PauseManager pause => Object.FindObjectOfType<PauseManager>();
    static Player player => StageScene.Player;

    static void Boot()
    {
        Stage.Boot("Stage1", () =>
        {
            StageScene.Build();
            Host.Set(GameObject.Find("Cursol").AddComponent<Image>().gameObject.AddComponent<PauseFade>(), "fadeSpeed", 0.1f);
        });
    }

    [Fact]
    public void PauseStopsTheGameAndTheCursorLeadsBackToTheTitle()
    {
        Boot();
        Assert.Equal(PlayerPause.NOPAUSE, player.m_PlayerPause);
        Stage.Press("Pause");
        Assert.True(pause.PAUSEON);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PerPause"));
        Assert.Equal(PlayerPause.PAUSENOW, player.m_PlayerPause);
        Assert.Equal(CameraPause.PAUSENOW, Object.FindObjectOfType<PlayerCamera>().m_CameraPause);
        Image cursor = GameObject.Find("Cursol").GetComponent<Image>();
        // While timeScale is 0, holding Vertical for 0.5 s must leave the player at the origin.
        // The cursor alpha must still change, so the blink keeps running while paused.
        float blink = cursor.color.a;
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Host.SetAxis("Vertical", 0);
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.NotEqual(blink, cursor.color.a);

        // Stick right and then back to 0, one frame each, swaps Cursol for Cursol2. ButtonB there
        // must load Title and restore timeScale to 1.
        Host.SetAxis("LeftStickX", 1);
        Host.Frame();
        Host.SetAxis("LeftStickX", 0);
        Host.Frame();
        Assert.Null(GameObject.Find("Cursol"));
        Assert.NotNull(GameObject.Find("Cursol2"));
        Stage.Press("ButtonB");
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BackToGameClosesTheMenuAndTimeRunsAgain()
    {
        Boot();
        Stage.Press("Pause");
        // Right and then left returns the cursor to Cursol. ButtonB on it closes the menu,
        // restores time, removes PerPause, puts the player back in NOPAUSE and stays in Stage1.
        Host.SetAxis("LeftStickX", 1);
        Host.Frame();
        Host.SetAxis("LeftStickX", -1);
        Host.Frame();
        Host.SetAxis("LeftStickX", 0);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Cursol"));
        Stage.Press("ButtonB");
        Assert.False(pause.PAUSEON);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PerPause"));
        Assert.Equal(PlayerPause.NOPAUSE, player.m_PlayerPause);
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);

        Stage.Press("Pause");
        Assert.True(pause.PAUSEON);
        // Pressing and releasing the Space key must also close the menu.
        Host.SetKey(KeyCode.Space, true);
        Host.Frame();
        Host.SetKey(KeyCode.Space, false);
        Host.Frame();
        Assert.False(pause.PAUSEON);
    }

    [Fact]
    public void TheMenuStaysShutDuringATutorialOrANarration()
    {
        Boot();
        // The Pause press is ignored while TutorialSwitch is on and again while PauseOffState_ is
        // true, and time keeps running at scale 1.
        Object.FindObjectOfType<TutorialManager>().TutorialSwitch = true;
        Stage.Press("Pause");
        Assert.False(pause.PAUSEON);
        Object.FindObjectOfType<TutorialManager>().TutorialSwitch = false;
        pause.PauseOffState_ = true;
        Stage.Press("Pause");
        Assert.False(pause.PAUSEON);
        Assert.Equal(1, Time.timeScale);
    }
}
