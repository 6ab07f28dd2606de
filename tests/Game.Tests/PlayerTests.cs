/*
 * Exercises the player character in the stage that StageScene builds, driving it only through
 * Host's simulated axes, buttons and frame clock and then reading public fields, animator IK
 * values and sounds. The static helpers read live scene state: the current Player and Girl, an
 * overlay Image's alpha, and whether a named clip is playing on any SoundMgr source. Several tests
 * boot more than once, and after every boot they look objects up again instead of reusing
 * references taken before it. Stage.Press spans two frames, so each press is followed by at least
 * one extra update.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// An expression-bodied property, so it is re-read on each access and follows StageScene.Player
    /// to the newest scene after a reboot.
    /// </summary>
    static Player player => StageScene.Player;
    static Girl girl => StageScene.Girl;
    /// <summary>
    /// Finds the object by name on every call, so a missing overlay surfaces as a
    /// NullReferenceException rather than a failed assertion.
    /// </summary>
    static float Alpha(string name) => GameObject.Find(name).GetComponent<Image>().color.a;
    /// <summary>
    /// Scans every AudioSource on the SoundMgr and skips sources with no clip, so an idle slot
    /// never matches.
    /// </summary>
    static bool SEPlaying(string clip) =>
        SoundMgr.GetInstance().GetComponents<AudioSource>().Any(s => s.clip != null && s.clip.name == clip && s.isPlaying);

    [Fact]
    public void PlayerWalksTakesAndLetsGoTheHandAndShootsTheEnemy()
    {
        StageScene.Boot(new Vector3(0, 0, 5));
        GameObject.Find("Enemy").transform.rotation = Quaternion.Euler(0, 0, 0);
        // The player starts the stage already holding the girl's hand.
        Assert.True(player.ikActive);

        // Releasing the hand turns IK off, plays SE_CONNECTHAND and drops the right-hand IK weight
        // to 0.
        Stage.Press("ButtonB");
        Assert.False(player.ikActive);
        Assert.True(SEPlaying("SE_CONNECTHAND"));
        Assert.Equal(0, player.m_Animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        // ButtonA with a free hand enters WATER; a WaterBullet clone must appear within a second,
        // be gone one frame after enemyVisible turns true, and the state must return to PLAY.
        Stage.Press("ButtonA");
        Assert.Equal(PlayerState.WATER, player.m_PlayerState);
        Assert.True(Host.RunUntil(() => GameObject.Find("WaterBullet(Clone)") != null, 1));
        Assert.True(Host.RunUntil(() => player.enemyVisible, 1));
        Host.Frame();
        Assert.Null(GameObject.Find("WaterBullet(Clone)"));
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 1));

        // A 0.3 s push left followed by 0.2 s of coasting must leave x between -0.5 and -0.15, a
        // rough speed check; the girl stays IDLE because nobody is holding her.
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.3f);
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.2f);
        Assert.InRange(player.transform.position.x, -0.5f, -0.15f);
        Assert.Equal(GirlState.IDLE, girl.m_GirlState);

        // Taking the hand again sets the girl to KEEP and pins the IK target exactly to
        // m_RightHand with full weight.
        Stage.Press("ButtonB");
        Assert.True(player.ikActive);
        Assert.Equal(GirlState.KEEP, girl.m_GirlState);
        Assert.Equal(1, player.m_Animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(player.m_RightHand.position, player.m_Animator.GetIKPosition(AvatarIKGoal.RightHand));
        // The girl's start point is saved so that one second of walking forward, which moves the
        // player past z 0.8, can be shown to pull her more than 0.8 units as well.
        Vector3 girlBefore = girl.transform.position;
        Host.SetAxis("Vertical", 1);
        Host.Run(1);
        Host.SetAxis("Vertical", 0);
        Assert.True(player.transform.position.z > 0.8f);
        Assert.True(Vector3.Distance(girl.transform.position, girlBefore) > 0.8f, "the girl follows");

        // A fresh boot checks the LeftStickX axis on its own; a right push must move x positive
        // and leave the yaw between 1 and 135 degrees.
        StageScene.Boot(new Vector3(0, 0, 5));
        Host.SetAxis("LeftStickX", 1);
        Host.Run(0.5f);
        Host.SetAxis("LeftStickX", 0);
        Assert.True(player.transform.position.x > 0, "the stick moves him");
        Assert.InRange(player.transform.eulerAngles.y, 1, 135);
        // A collider-bearing crate is launched at 60 units per second along z; after 0.2 s
        // EnemyJudement is still expected to return the Enemy object.
        var crate = new GameObject("Crate");
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 60);
        Host.Run(0.2f);
        Assert.Equal(GameObject.Find("Enemy"), player.GetComponentInChildren<EnemyTarget>().EnemyJudement());
    }

    [Fact]
    public void TouchingAnEnemyKillsWhenAloneAndKnocksDownWhenHolding()
    {
        // The boot starts holding, so an enemy placed at z 0.4 knocks the player DOWN: IK off, the
        // Release animator flag set, and no death recorded.
        StageScene.Boot(new Vector3(0, 0, 20));
        Transform enemy = GameObject.Find("Enemy").transform;
        enemy.rotation = Quaternion.identity;
        enemy.position = new Vector3(0, 0, 0.4f);
        Host.Run(0.1f);
        Assert.Equal(PlayerState.DOWN, player.m_PlayerState);
        Assert.False(player.ikActive);
        Assert.True(player.m_Animator.GetBool("Release"));
        Assert.False(player._PlayerDeathCheck);

        // Second half: the hand is released before the enemy is moved in, so the same contact is
        // fatal, giving DEAD, _PlayerDeathCheck and the Death animator flag.
        StageScene.Boot(new Vector3(0, 0, 20));
        enemy = GameObject.Find("Enemy").transform;
        enemy.rotation = Quaternion.identity;
        Stage.Press("ButtonB");
        enemy.position = new Vector3(0, 0, 0.4f);
        Host.Run(0.1f);
        Assert.Equal(PlayerState.DEAD, player.m_PlayerState);
        Assert.True(player._PlayerDeathCheck);
        Assert.True(player.m_Animator.GetBool("Death"));
    }

    [Fact]
    public void TheHandIsOutOfReachFromTwoUnits()
    {
        StageScene.Boot();
        Stage.Press("ButtonB");
        girl.transform.position = new Vector3(2, 0, 0);
        // One frame is needed so handChack is recomputed from the girl's new position 2 units away
        // before ButtonB is pressed again.
        Host.Frame();
        Assert.False(player.handChack);
        // With handChack false the press does not reconnect; IK stays off and the girl stays IDLE.
        Stage.Press("ButtonB");
        Assert.False(player.ikActive);
        Assert.Equal(GirlState.IDLE, girl.m_GirlState);
    }

    [Fact]
    public void TheGirlCriesWhenLeftAndDiesWhenDraggedAway()
    {
        StageScene.Boot();
        Stage.Press("ButtonB");
        AudioSource voice = girl.GetComponent<AudioSource>();
        // Right after the release the cry has not started; it must switch to the looping
        // GirlVoice0 within 1.5 s.
        Assert.NotEqual("GirlVoice0", voice.clip?.name);
        Assert.True(Host.RunUntil(() => voice.clip.name == "GirlVoice0", 1.5f));
        Assert.True(voice.isPlaying && voice.loop);
        Host.Run(0.2f);
        // Playback time above 0.1 s after 0.2 s more shows the looping cry is not restarted on
        // each update.
        Assert.True(voice.time > 0.1f, "the cry is not restarted");

        // Setting DragEnd on the EnemyManager is enough to kill the released girl within 0.1 s.
        Object.FindObjectOfType<EnemyManager>().DragEnd = true;
        Host.Run(0.1f);
        Assert.Equal(GirlState.DEATH, girl.m_GirlState);
        Assert.True(girl._GirlDeathCheck);
    }

    [Fact]
    public void TheRightStickTurnsTheCameraAndR3ResetsIt()
    {
        StageScene.Boot();
        Transform rig = GameObject.Find("PlayerCamera").transform;
        Host.SetAxis("RightStickX", 1);
        Host.Run(0.5f);
        Host.SetAxis("RightStickX", 0);
        // Half a second of full right stick must yaw the rig 40 to 50 degrees, which is roughly 90
        // degrees per second, while the rig stays at the player's position.
        Assert.InRange(rig.eulerAngles.y, 40, 50);
        Assert.Equal(player.transform.position, rig.position);

        // R3 is held for 0.1 s and the rig then gets 0.5 s to settle within 1 degree of
        // player.resetRotation.
        Host.SetAxis("R3", 1);
        Host.Run(0.1f);
        Host.SetAxis("R3", 0);
        Host.Run(0.5f);
        Assert.True(Quaternion.Angle(rig.rotation, player.resetRotation) < 1);

        // The second reset is done with the Space key while PauseManager.PauseOffState_ is set.
        Object.FindObjectOfType<PauseManager>().PauseOffState_ = true;
        Host.SetAxis("RightStickX", 1);
        Host.Run(0.5f);
        Host.SetAxis("RightStickX", 0);
        Host.SetKey(KeyCode.Space, true);
        Host.Run(0.1f);
        Host.SetKey(KeyCode.Space, false);
        Host.Run(0.5f);
        Assert.True(Quaternion.Angle(rig.rotation, player.resetRotation) < 1, "the reset key");
    }

    [Fact]
    public void OverlaysFollowTheirTargetsAndFadeByTheHand()
    {
        StageScene.Boot();
        Assert.True(GameObject.Find("Overlay").activeSelf);
        // Assert.Equal with precision 1 compares the prompt's screen x to the centre rounded to
        // one decimal place.
        Assert.Equal(Screen.width / 2f, GameObject.Find("PlayerOverlay").transform.position.x, 1);
        // While walking hand in hand both the player and water prompts fade below half; once
        // stopped the player prompt returns to full within a second and the girl prompt stays at
        // 0.
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Assert.True(Alpha("PlayerOverlay") < 0.5f, "walking hand in hand hides the player's prompt");
        Assert.True(Alpha("WaterOverlay") < 0.5f);
        Host.SetAxis("Vertical", 0);
        Assert.True(Host.RunUntil(() => Alpha("PlayerOverlay") >= 1, 1));
        Assert.True(Alpha("GirlOverlay") <= 0);

        // After letting go the girl's prompt fades in and the player's fades out, and the girl
        // prompt sits right of the screen centre.
        Stage.Press("ButtonB");
        Assert.True(Host.RunUntil(() => Alpha("GirlOverlay") >= 1 && Alpha("PlayerOverlay") <= 0, 1));
        Assert.True(GameObject.Find("GirlOverlay").transform.position.x > Screen.width / 2f);

        GameObject cut = null;
        // DirectionCamera is deactivated during the build, so GameObject.Find cannot see it while
        // scripts start; it is reactivated after 0.2 s to check the fade still uses a camera that
        // appears later.
        Stage.Boot("BossStage", () => { BossTests.Build(); cut = GameObject.Find("DirectionCamera"); cut.SetActive(false); });
        Host.Run(0.2f);
        cut.SetActive(true);
        Host.SetAxis("Vertical", 1);
        Assert.True(Host.RunUntil(() => Alpha("PlayerOverlay") < 0.5f, 1), "walking with a direction camera found after Start hides it");
        Host.SetAxis("Vertical", 0);
    }

    [Fact]
    public void RainStartsAfterLettingGoAndStopsWhenHoldingAgain()
    {
        // The rain checks run with player.m_Rain cleared during the build.
        Stage.Boot("Stage1", () => { StageScene.Build(); player.m_Rain = null; });
        // Two seconds of holding hands must not start any rain.
        Host.Run(2);
        Assert.Null(GameObject.Find("Rain01"));
        Stage.Press("ButtonB");
        var rain = Object.FindObjectOfType<RainManager>();
        // Letting go starts the rain within 2 s, spawns Rain01 and RainDrop-tagged objects, and
        // adds Rain02 about a second later.
        Assert.True(Host.RunUntil(() => rain.isRain, 2));
        Assert.NotNull(GameObject.Find("Rain01"));
        Assert.True(Host.RunUntil(() => GameObject.FindGameObjectsWithTag("RainDrop").Length > 0, 1));
        Host.Run(1);
        Assert.NotNull(GameObject.Find("Rain02"));

        // Taking the hand again clears isRain at once, and Rain01 must be gone within a second.
        Stage.Press("ButtonB");
        Assert.False(rain.isRain);
        Assert.True(Host.RunUntil(() => GameObject.Find("Rain01") == null, 1));
    }
}
