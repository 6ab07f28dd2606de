/*
 * Switches to the configured scene when this object's PlayableDirector stops, then unsubscribes so
 * the change is requested only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class TimelineSceneChange : MonoBehaviour
{
    [SerializeField] private SceneType sceneType;

    private PlayableDirector director;
    // Start is called before the first frame update
    void Start()
    {
        director = GetComponent<PlayableDirector>();

        // Subscribing in Start means a stop before Start runs goes unnoticed.
        director.stopped += Director_stopped;     
    }

    private void Director_stopped(PlayableDirector obj)
    {
        SceneMgr.GetInstance().ChangeScene(sceneType);

        director.stopped -= Director_stopped;
    }
}
