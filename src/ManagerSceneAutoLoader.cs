/*
 * Before the first scene loads, sets a fullscreen 1920x1080 resolution and additively loads
 * ManagerScene unless a valid scene by that name already exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerSceneAutoLoader
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void LoadManagerScene()
    {
        Screen.SetResolution(1920, 1080, true);

        string sceneName = "ManagerScene";

        if (!SceneManager.GetSceneByName(sceneName).IsValid())
        {
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }


    }
}
