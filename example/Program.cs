// The example: does the engine's part (scenes, boot, frames) and prints each scene that loads.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Host.AddScene("ManagerScene", BuildManagerScene);
        Host.AddScene("Title", () => new GameObject("Title"));
        foreach (SceneType type in Enum.GetValues(typeof(SceneType)))
            if (type != SceneType.NULL && type != SceneType.Title) Host.AddScene(type.ToString(), () => { });

        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"loaded {scene.name} ({mode})");
        Host.Boot("Title");
        Host.Run(1);
        Console.WriteLine($"active scene: {SceneManager.GetActiveScene().name}");
    }

    // ManagerScene: the scene manager with its type-to-name table, and the sound manager.
    public static void BuildManagerScene()
    {
        var types = Enum.GetValues(typeof(SceneType)).Cast<SceneType>().Where(t => t != SceneType.NULL).ToArray();
        var go = new GameObject("SceneMgr");
        var table = go.AddComponent<SceneTypeSet>();
        Host.Set(table, "m_Types", types);
        Host.Set(table, "m_Names", types.Select(t => t.ToString()).ToArray());
        Host.Set(go.AddComponent<SceneMgr>(), "m_SceneTypes", table);

        var sound = new GameObject("SoundMgr").AddComponent<SoundMgr>();
        Host.Set(sound, "m_BGMs", Enum.GetNames(typeof(BGMNumbers)).Where(n => n != "NULL").Select(n => Host.Clip("BGM_" + n, 60)).ToArray());
        Host.Set(sound, "m_SEs", Enum.GetNames(typeof(SENumbers)).Where(n => n != "NULL").Select(n => Host.Clip("SE_" + n, 1)).ToArray());
        Host.Set(sound, "m_Voices", Enum.GetNames(typeof(VoiceNumbers)).Where(n => n != "NULL").Select(n => Host.Clip("Voice_" + n, 2)).ToArray());
    }
}
