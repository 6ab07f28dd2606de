/*
 * Runs the end of a play stage. It finds the Player and EnemyManager by tag and starts the
 * fade-in. Each frame it checks _PlayerDeathCheck and DraggingGirl, and if either is true it
 * starts one fade-out and changes to the serialized sceneType one second later through SceneMgr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Demo3_PlayStageManager : MonoBehaviour
{
    Player player;
    [SerializeField]
    private SceneType sceneType;
    private bool sceneChangeCheck;
    private EnemyManager enemyManager;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        StartCoroutine("FadeCoroutine");
    }

    // Update is called once per frame
    void Update()
    {
        if (player._PlayerDeathCheck || enemyManager.DraggingGirl)
        {
            GameOver();
        }

    }
    void GameOver()
    {
        // Update calls this every frame while the condition holds, and the flag keeps the Invoke
        // and the fade-out from being queued again.
        if (!sceneChangeCheck)
        {
            sceneChangeCheck = true;
            Invoke("LoadScene", 1f);
            FindObjectOfType<FadeController>().IsFadeOut = true;
        }
    }
    private IEnumerator FadeCoroutine()
    {
        // FadeController is asked to fade in only after two frames have passed.
        yield return null;
        yield return null;
        FindObjectOfType<FadeController>().IsFadeIn = true;
    }
    void LoadScene()
    {
        SceneMgr.GetInstance().ChangeScene(sceneType);
    }
}
