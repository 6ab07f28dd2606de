/*
 * Fades a UI Image toward opaque after a death, a taken sister or the Girl's scene-transition
 * flag, then waits for button B to activate DeathSE. Start caches the Image, the tutorial or
 * normal stage manager and the Girl, and copies the image's starting color. While any trigger
 * holds, Update starts a new Wait coroutine every frame, and each one calls FadeOut once, 1.5
 * seconds later. As a result alpha rises by one frame's step per finished coroutine until isStop
 * freezes it at 1 or above.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeathTips : MonoBehaviour
{
    /// <summary>
    /// Copied from the Image in Start. Only alpha changes afterwards, and SetColor rebuilds the
    /// color from all four.
    /// </summary>
    float red, green, blue, alpha;

    /// <summary>
    /// Once true, FadeOut stops raising alpha but still applies the color and still polls button B.
    /// </summary>
    public bool isStop;

    bool isTutorial;
    bool isG;

    /// <summary>
    /// Seconds for alpha to go from 0 to 1, because each FadeOut call adds Time.deltaTime /
    /// fadespeed.
    /// </summary>
    float fadespeed = 1f;

    [SerializeField]
    GameObject DeathSE;

    Image image_;

    StageManager stagemanager_;
    StageManager_Tutorial m_StageManager_Tutorial;

    Girl m_Girl;

    // Start is called before the first frame update
    void Start()
    {
        image_ = GetComponent<Image>();
        stagemanager_ = FindObjectOfType<StageManager>();

        if(GameObject.Find("StageManager_Tutorial") != null)
        {
            m_StageManager_Tutorial = FindObjectOfType<StageManager_Tutorial>();
            isTutorial = true;
        }

        m_Girl = FindObjectOfType<Girl>();

        red = image_.color.r;
        green = image_.color.g;
        blue = image_.color.b;
        alpha = image_.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        // isTutorial is set once in Start, when an object named StageManager_Tutorial exists.
        if(isTutorial)
        {
            if (m_StageManager_Tutorial.Player_isDead)
            {
                StartCoroutine(Wait());
            }
        }
        else
        {
            if (stagemanager_.Player_isDead || stagemanager_.IsTakeAwaySister)
            {
                StartCoroutine(Wait());
            }
        }

        // This is checked after either stage-manager branch, so the Girl's flag starts the fade
        // even when nobody has died.
        if(m_Girl.SceneTradision)
        {
            StartCoroutine(Wait());
        }
    }

    /// <summary>
    /// Button B is only seen on frames where a delayed Wait finishes. That means the trigger must
    /// still have been true 1.5 seconds earlier for the press to register.
    /// </summary>
    void FadeOut()
    {
        //isStopのオフの時に実行させる
        if (!isStop)
        {
            //alphaを増やしていって
            alpha += Time.deltaTime/ fadespeed;
        }

        //最後に色をかける
        SetColor();

        //alphaが1になったら
        if (alpha >= 1)
        {
            //Bボタンを押したら
            if (Input.GetButtonDown("ButtonB"))
            {
                //カーテンを有効にさせる
                DeathSE.SetActive(true);
            }

            //止める
            isStop = true;
        }
    }

    void SetColor()
    {
        //最後に色をかける
        image_.color = new Color(red, green, blue, alpha);
    }

    IEnumerator Wait()
    {
        // WaitForSeconds uses scaled time, so this delay does not advance while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(1.5f);

        //呼び出す
        FadeOut();
    }
}
