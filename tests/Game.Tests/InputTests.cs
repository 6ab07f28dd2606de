/*
 * Checks InputManager's static reads against axes, buttons and keys set through Host. Boot
 * registers a scene named Pad that holds only an InputManager, boots it and runs one frame.
 * GetButton reports the pressed face button as its Buttons value after a frame. The Down queries
 * fire once per push and need the axis to be released before they fire again.
 */
using Tang3;
using UnityEngine;
using Xunit;

public class InputTests
{
    static void Boot()
    {
        Host.Reset();
        Host.AddScene("Pad", () => new GameObject("Input").AddComponent<InputManager>());
        Host.Boot("Pad");
        Host.Frame();
    }

    [Fact]
    public void PadGivesSticksButtonsAndOnePressPerPush()
    {
        Boot();
        Host.SetAxis("LeftStickX", 0.5f);
        Host.SetAxis("RightStickY", -1f);
        Host.SetAxis("CrosskeyX", 1f);
        Assert.Equal(new Vector2(0.5f, 0), InputManager.GetLeftStick());
        Assert.Equal(new Vector2(0, -1f), InputManager.GetRightStick());
        Assert.Equal(new Vector2(1f, 0), InputManager.GetCrosskey());

        // With nothing pressed, isDown is false and id is 0.
        InputManager.InputButton none = InputManager.GetButton();
        Assert.False(none.isDown);
        Assert.Equal(0, none.id);
        foreach (var (name, id) in new[] { ("ButtonA", Buttons.A), ("ButtonB", Buttons.B), ("ButtonX", Buttons.X), ("ButtonY", Buttons.Y) })
        {
            Host.SetButton(name, true);
            Host.Frame();
            Assert.True(InputManager.GetButton().isDown);
            Assert.Equal((int)id, InputManager.GetButton().id);
            Host.SetButton(name, false);
        }

        // CrosskeyX is still 1 from the stick reads above. The first query fires and the second
        // does not, until the axis goes back to 0 and rises again.
        Assert.True(InputManager.GetCrosskeyDown(PadCrossKeyCode.RIGHT));
        Assert.False(InputManager.GetCrosskeyDown(PadCrossKeyCode.RIGHT));
        Host.SetAxis("CrosskeyX", 0);
        Assert.False(InputManager.GetCrosskeyDown(PadCrossKeyCode.RIGHT));
        Host.SetAxis("CrosskeyX", 1f);
        Assert.True(InputManager.GetCrosskeyDown(PadCrossKeyCode.RIGHT));

        Host.SetAxis("LeftStickX", 0);
        Host.SetAxis("LeftStickY", -1f);
        // LeftStickY at -1 counts as UP, and 0.05 counts as released, which allows the next full
        // push to fire.
        Assert.True(InputManager.GetLeftStickDown(PadCrossKeyCode.UP));
        Assert.False(InputManager.GetLeftStickDown(PadCrossKeyCode.UP));
        Host.SetAxis("LeftStickY", 0.05f);
        Assert.False(InputManager.GetLeftStickDown(PadCrossKeyCode.UP));
        Host.SetAxis("LeftStickY", -1f);
        Assert.True(InputManager.GetLeftStickDown(PadCrossKeyCode.UP));
    }

    [Fact]
    public void PressesFireOnlyAtFullDeflectionInTheirOwnDirection()
    {
        Boot();
        // CrosskeyY at -1 fires UP, not DOWN. The UP query after resetting the axis to 0 only
        // clears state for the stick checks that follow.
        Host.SetAxis("CrosskeyY", -1f);
        Assert.False(InputManager.GetCrosskeyDown(PadCrossKeyCode.DOWN));
        Assert.True(InputManager.GetCrosskeyDown(PadCrossKeyCode.UP));
        Host.SetAxis("CrosskeyY", 0);
        InputManager.GetCrosskeyDown(PadCrossKeyCode.UP);

        // 0.7 does not fire RIGHT but 1 does. Dropping back to 0.5 does not count as a release, so
        // the next push to 1 fires nothing.
        Host.SetAxis("LeftStickX", 0.7f);
        Assert.False(InputManager.GetLeftStickDown(PadCrossKeyCode.RIGHT));
        Host.SetAxis("LeftStickX", 1f);
        Assert.True(InputManager.GetLeftStickDown(PadCrossKeyCode.RIGHT));
        Host.SetAxis("LeftStickX", 0.5f);
        Assert.False(InputManager.GetLeftStickDown(PadCrossKeyCode.RIGHT));
        Host.SetAxis("LeftStickX", 1f);
        Assert.False(InputManager.GetLeftStickDown(PadCrossKeyCode.RIGHT));
    }

    [Fact]
    public void AnyPadKeyCountsButtonsTriggerAndCrossKey()
    {
        Boot();
        Assert.False(InputManager.PadAnyKey());
        Host.SetButton("R3", true);
        Assert.True(InputManager.PadAnyKey());
        Host.SetButton("R3", false);
        Host.SetAxis("Trigger", -0.3f);
        Assert.True(InputManager.PadAnyKey());
        Host.SetAxis("Trigger", 0);
        Host.SetAxis("CrosskeyY", 1f);
        Assert.True(InputManager.PadAnyKey());
        Host.SetAxis("CrosskeyY", 0);
        Host.SetAxis("LeftStickX", 1f);
        Assert.False(InputManager.PadAnyKey());
    }
}
