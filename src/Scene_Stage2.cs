/*
 * Watches the Goal component on the object named Goal. The first time it reports IsGoal, this
 * starts a fade-out and loads sceneType once the fade has finished. goalCheck makes this trigger
 * run only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Stage2 : MonoBehaviour
{
    [SerializeField]
    private SceneType sceneType;
    private GameObject player;
    private GameObject goal;
    private bool isGoal;
    private bool goalCheck;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        goal = GameObject.Find("Goal");
        goalCheck = false;
    }

    private void Update()
    {
        // Needs an object named Goal with a Goal component, found in Start.
        isGoal = goal.GetComponent<Goal>().IsGoal;

        if (isGoal&&!goalCheck)
        {
            FindObjectOfType<FadeController>().IsFadeOut = true;
            StartCoroutine(LoadNextScene());
            LoadNextScene();
            goalCheck = true;
        }
    }

    /// <summary>
    /// Skips one frame, then checks each frame until the FadeController is no longer mid-fade, and
    /// only then asks SceneMgr to change scene.
    /// </summary>
    private IEnumerator LoadNextScene()
    {
        yield return null;
        while (true)
        {
            if (!FindObjectOfType<FadeController>().IsFadingBetween)
            {
                break;
            }
            yield return null;
        }

        SceneMgr.GetInstance().ChangeScene(sceneType);
    }
}
