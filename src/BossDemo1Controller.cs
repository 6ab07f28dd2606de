/*
 * Holds the scene's Timeline in a loop between 10 and 11.3 seconds until BossDemo1Helping on the
 * same object raises its timelineFlag, then jumps playback to 20 seconds. Update copies that flag
 * each frame and stops calling TimelineLoop after the jump.
 */
using UnityEngine;
using UnityEngine.Playables;

public class BossDemo1Controller : MonoBehaviour
{
    PlayableDirector playableDirector;

    /// <summary> 
    /// タイマー 
    /// </summary> 
    private float loopTimer;

    /// <summary> 
    /// 次ループ再生フラグ 
    /// </summary> 
    private bool timelineFlag;

    /// <summary> 
    /// タイムライン再生フラグ 
    /// </summary> 
    private bool timelineLoopFlag;

    /// <summary> 
    /// 開始処理 
    /// </summary> 
    void Start()
    {
        // Expects an object named Timeline. loopTimer counts from 0 alongside it, so the first
        // rewind to 10 s comes after 11.3 s and each later one 1.3 s after the last.
        playableDirector = GameObject.Find("Timeline").GetComponent<PlayableDirector>();
    }

    /// <summary> 
    /// 更新処理 
    /// </summary> 
    void Update()
    {
        //BossDemo1Helpingのtimelineを参照
        timelineFlag = GetComponent<BossDemo1Helping>().timelineFlag;

        //もし再生してないならtrue
        if (timelineLoopFlag == false)
        {
            //TimelineLoop(11.3、10秒ループ)呼び出す
            TimelineLoop();
        }
    }

    /// <summary> 
    /// ループ再生用関数 
    /// </summary> 
    void TimelineLoop()
    {
        //もし再生してないなら
        if (timelineFlag == false)
        {
            //タイマーを進める
            loopTimer += Time.deltaTime;

            //もし11.3秒だったら
            if (loopTimer >= 11.3f)
            {
                //再生時間11.3秒から10秒にする
                playableDirector.time = 10.0f;

                //タイマーをリセット
                loopTimer = 10.0f;
            }
        }
        else
        {
            // timelineLoopFlag then stops Update from calling this method, so the jump happens
            // once.
            playableDirector.time = 20.0f;

            //タイムライン再生フラグオン
            timelineLoopFlag = true;
        }
    }
}
