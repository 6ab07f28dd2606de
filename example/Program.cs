// The example: does the engine's part (scenes, boot, frames, the pad) and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Host.AddScene("ManagerScene", BuildManagerScene);
        Host.AddScene("Title", BuildTitle);
        foreach (SceneType type in Enum.GetValues(typeof(SceneType)))
            if (type != SceneType.NULL && type != SceneType.Title) Host.AddScene(type.ToString(), () => { });

        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"loaded {scene.name} ({mode})");
        Host.Boot("Title");
        Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<PressStartButton>().fadeInEnd, 5);
        Console.WriteLine($"active scene: {SceneManager.GetActiveScene().name}, press start shown");
        Host.SetButton("ButtonB", true);
        Host.Frame();
        Host.SetButton("ButtonB", false);
        Console.WriteLine("ButtonB pressed");
        Host.RunUntil(() => SceneManager.GetActiveScene().name != "Title", 20);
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

    static T UI<T>(string name, float alpha) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<Image>().color = new Color(1, 1, 1, alpha);
        return go.AddComponent<T>();
    }

    // Title: the fade panel, the press-start prompt, the camera and its three points, the book and the music.
    public static void BuildTitle()
    {
        var fade = UI<TitleFeed>("FadePanel", 1);
        fade.GetComponent<Image>().color = Color.black;
        fade.stagename = "OP";
        fade.fadeinSpped = 1;
        fade.fadeoutSpped = 3;
        var prompt = UI<PressStartButton>("PressStartButton", 0);
        prompt.textfadeSpeed = 1;
        var push = new GameObject("PushSound");
        push.AddComponent<AudioSource>();
        push.AddComponent<PushSound>().sound01 = Host.Clip("Push", 1);
        Host.Set(UI<TitleTextFead>("TitleText", 1), "fadeSpeed", 0.01f);
        Host.Set(UI<FreamFade>("Fream", 0), "fadespeed", 0.5f);

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1, -10);
        var titleCamera = camera.AddComponent<TitleCamera>();
        Host.Set(titleCamera, "moveSpeed", 0.1f);
        Host.Set(titleCamera, "moveSpeed2", 1f);
        Host.Set(titleCamera, "moveSpeed3", 1f);
        Host.Set(titleCamera, "rotationSpeed", 0.1f);
        titleCamera.r_CameraPosition = new Vector3(30, 0, 0);
        new GameObject("CameraPosition1").transform.position = new Vector3(0, 2, -5);
        new GameObject("CameraPosition2").transform.position = new Vector3(0, 3, -2);
        new GameObject("CameraPosition3").transform.position = new Vector3(0, 3, 0);

        var book = new GameObject("Book");
        book.AddComponent<Animator>();
        book.AddComponent<BookAnimation>();
        var bookTitle = new GameObject("BookTitle");
        bookTitle.AddComponent<RectTransform>();
        Host.Set(bookTitle.AddComponent<BookTitle>(), "rotationSpeed", 0.1f);
        var child = UI<ChildBookTitle>("ChildBookTitle", 0);
        Host.Set(child, "moveSpeed", 0.02f);
        Host.Set(child, "fadeoutspeed", 0.02f);
        Host.Set(child, "counterspeed", 1f);

        var bgm = new GameObject("TitleBGM").AddComponent<AudioSource>();
        bgm.clip = Host.Clip("BGM_TITLE", 60);
        bgm.loop = true;
        bgm.Play();
        Host.Set(bgm.gameObject.AddComponent<TitleFadeBgm>(), "fadespeed", 0.5f);
    }
}
