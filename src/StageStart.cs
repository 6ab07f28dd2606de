/*
 * Plays a stage-opening narration as a state machine stepped each frame while the persistent
 * Stage3_Nar.narration flag is true. It waits for the fade-in with the player held idle, brings in
 * the screen mask, waits a second, then starts the voice clip and shows the texts one at a time by
 * elapsed time. It then masks out, waits another second, hands control back and clears the flag so
 * the sequence stops running. The two coroutines carry the one-second waits and advance the state
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 説明 : Stageナレーションの挙動処理
/// </summary>
public class StageStart : MonoBehaviour
{
    /// <summary>
    /// ナレーション用変数
    /// </summary>
    public AudioClip Narration;
    [Header("テキストUIを一文ずつ順番に入れてください")]
    public Text[] text;
    /// <summary>
    /// Times are measured from when the voice starts, not per line, and each text needs an entry.
    /// Values 3 and 7 show the first text for 0–3 s and the second for 3–7 s.
    /// </summary>
    [Header("各テキスト表示の終了時間をここに入れてください")]
    [Header("テキストの終了時間が、スクリーンマスクの非表示と連動しています")]
    [Header("よって、ナレーションボイスの終了時間そのものを取得していません")]
    public float[] narrationTime;

    /// <summary>
    /// 音声
    /// </summary>
    AudioSource audioSource;

    /// <summary>
    /// フェードのスクリプト
    /// </summary>
    FadeController fadeController;

    ///スクリーンマスク取得変数
    ScreenMask screenMask;

    /// <summary>
    /// 状態変数
    /// </summary>
    StageStartState state;

    /// <summary>
    /// プレイヤー
    /// </summary>
    Player player;

    /// <summary>
    /// カウント用変数
    /// </summary>
    float count;

    /// <summary>
    /// ナレーションが始まるまでのカウント変数
    /// </summary>
    float narrationStartCount;

    /// <summary>
    /// 1回転用変数
    /// </summary>
    bool coroutinCheck;

    /// <summary>
    /// ナレーション動作中のインデックス
    /// </summary>
    int narrationIndex;

    //ポーズマネージャー
    PauseManager pauseManager;

    // Start is called before the first frame update
    void Start()
    {
        //初期化処理
        coroutinCheck = false;

        //シーンからスクリーンマスクを検索
        screenMask = FindObjectOfType<ScreenMask>();

        //シーンからフェードコントローラーを検索
        fadeController = FindObjectOfType<FadeController>();

        //オーディオソースを検索
        audioSource = GetComponent<AudioSource>();

        //プレイヤーオブジェクトを検索
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        //ポーズマネージャーを検索
        pauseManager = FindObjectOfType<PauseManager>();

        //ナレーションのカウントをリセット
        count = 0.0f;

        // state is not set here, so the sequence begins at StageStartState's default value.
        narrationIndex = 0;

        //テキストを全部消す
        foreach(Text line in text)
        {
            line.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (FindObjectOfType<Stage3_Nar>().narration == true)
        {
            StateUpdate();
        }
    }

    /// <summary>
    /// 状態の更新
    /// </summary>
    void StateUpdate()
    {
        switch (state)
        {
            //開始時のみ実行
            case StageStartState.Start:
                //ポーズオフ状態
                pauseManager.PauseOffState_ = true;
                // The player is forced idle on every frame in this state, so no movement slips
                // through while the fade runs.
                player.m_PlayerMoveState = PlayerMoveState.IDLE;
                player.m_PlayerState = PlayerState.IDLE;
                if (fadeController.IsFadeIn == false)
                {
                    player.m_PlayerMoveState = PlayerMoveState.IDLE;
                    player.m_PlayerState = PlayerState.IDLE;
                    screenMask.MaskIn();
                    state = StageStartState.MaskIn;
                }
                break;
            case StageStartState.MaskIn:
                if (screenMask.IsMoving == false && coroutinCheck == false)
                {
                    // coroutinCheck stops later frames from starting another wait while this one
                    // runs. The coroutine clears it so the MaskOut step can reuse it.
                    StartCoroutine("NarrationWait");
                    coroutinCheck = true;
                }
                break;
            case StageStartState.TextIn:
                // At most one line advances per frame, and count is raised after the check, so
                // each comparison uses the time up to the previous frame.
                if (count >= narrationTime[narrationIndex])
                {
                    text[narrationIndex].enabled = false;
                    narrationIndex++;
                    if(narrationIndex >= text.Length)
                    {
                        screenMask.MaskOut();
                        state = StageStartState.MaskOut;
                    }
                    else
                    {
                        text[narrationIndex].enabled = true;
                    }
                   
                }
                count += Time.deltaTime;
                break;
            case StageStartState.MaskOut:
                if (screenMask.IsMoving == false && coroutinCheck == false)
                {
                    StartCoroutine("EndWait");
                    coroutinCheck = true;
                }
                break;
            //終了時のみ実行
            case StageStartState.End:
                break;
        }
    }

    IEnumerator NarrationWait()
    {
        yield return new WaitForSeconds(1.0f);
        coroutinCheck = false;
        audioSource.Play();
        text[narrationIndex].enabled = true;
        count = 0.0f;
        state = StageStartState.TextIn;
    }

    IEnumerator EndWait()
    {
        yield return new WaitForSeconds(1.0f);
        player.m_PlayerMoveState = PlayerMoveState.MOVE;
        player.m_PlayerState = PlayerState.PLAY;
        coroutinCheck = false;
        //ポーズオフ状態をはずす
        pauseManager.PauseOffState_ = false;
        // Clearing the flag stops Update from stepping this object any further.
        FindObjectOfType<Stage3_Nar>().narration = false;
        state = StageStartState.End;
    }
} 
