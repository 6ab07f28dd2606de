/*
 * Changes to the serialized sceneType when the PlayableDirector's stopped event fires. endCheck
 * makes any later stopped event do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class DemoSceneManager : MonoBehaviour
{
    public PlayableDirector playableDirector;
    [SerializeField]
    private SceneType sceneType;
    public bool isEnd;
    private bool endCheck;
    // Start is called before the first frame update
    void Start()
    {
        isEnd = false;
        endCheck = false;

        // The handler is subscribed in Start, so playableDirector must be assigned before this
        // object starts.
        playableDirector.stopped += LoadScene;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void LoadScene(PlayableDirector obj)
    {
        if (!endCheck)
        {
            SceneMgr.GetInstance().ChangeScene(sceneType);
            endCheck = true;
        }
    }

    IEnumerator LoadNextScene()
    {
        SceneMgr.GetInstance().ChangeScene(sceneType);
        yield return null;
    }
}
