// Test helpers: boot the game with the example's ManagerScene, and press input for one frame.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Stage
{
    // Registers ManagerScene, the given scene and an empty scene for every other type, then boots.
    public static void Boot(string first, Action build)
    {
        Host.Reset();
        Host.AddScene("ManagerScene", Program.BuildManagerScene);
        foreach (SceneType type in Enum.GetValues(typeof(SceneType)))
            if (type != SceneType.NULL) Host.AddScene(type.ToString(), () => { });
        Host.AddScene(first, build);
        Host.Boot(first);
        Host.Frame();
    }

    public static void Press(string button)
    {
        Host.SetButton(button, true);
        Host.Frame();
        Host.SetButton(button, false);
        Host.Frame();
    }
}
