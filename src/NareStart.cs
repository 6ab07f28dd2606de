/*
 * Runs a narration sequence once the player touches the start collider. It freezes the player,
 * camera and enemies, shows a screen mask and plays a clip while revealing text lines in turn,
 * then removes the mask and restores control. Update copies NareStartCollider's flag into isChack
 * and only then steps the state machine through Start, MaskIn, TextIn, MaskOut and End. The MaskIn
 * and MaskOut steps each hand off to a one-second coroutine, and coroutinCheck keeps that
 * coroutine from being started again on later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NareStart : MonoBehaviour
{
    public AudioClip Narration;

    [Header("テキストUIを一文ずつ順番に入れてください")]
    public Text[] text;

    [Header("各テキスト表示の終了時間をここに入れてください")]
    [Header("テキストの終了時間が、スクリーンマスクの非表示と連動しています")]
    [Header("よって、ナレーションボイスの終了時間そのものを取得していません")]
    public float[] narrationTime;

    AudioSource audioSource;
    FadeController fadeController;
    ScreenMask screenMask;
    NareStartState state = NareStartState.Start;

    Player player;
    PlayerCamera playercamera;
    float count;
    float narrationStartCount = 0f;

    bool coroutinCheck = false;

    int narrationIndex = 0;
    public bool isChack = false;
    bool isEndChack = false;
    GameObject nare;

    [SerializeField]
    GameObject narecollder;
    NareStartCollider m_NareStartCollider;
    PauseManager m_Pausemanager;
    EnemyManager m_EnemyManager;
    Stage2_EnemyDeadCounter m_Stage2EnemyDeadCounter;
    // Use this for initialization
    void Start()
    {
        coroutinCheck = false;
        screenMask = FindObjectOfType<ScreenMask>();
        fadeController = FindObjectOfType<FadeController>();
        audioSource = GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playercamera = FindObjectOfType<PlayerCamera>();
        m_NareStartCollider = FindObjectOfType<NareStartCollider>();
        m_Stage2EnemyDeadCounter = FindObjectOfType<Stage2_EnemyDeadCounter>();
        narecollder = GameObject.Find("NareStartCollider");
        count = 0.0f;
        narrationIndex = 0;
        // Every line starts hidden; NarrationWait and the TextIn step reveal them one at a time.
        foreach (var t in text)
        {
            t.enabled = false;
        }
        m_Pausemanager = FindObjectOfType<PauseManager>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
    }

    // Update is called once per frame
    void Update()
    {

        // Once the stage-two counter sets countercheck, the start trigger object is switched off.
        if (m_Stage2EnemyDeadCounter.countercheck == true)
        {
            narecollder.SetActive(false);
        }
        colliderchack();

        if (isChack == false)
        {
            // Called on each frame until the sequence is triggered, so the source stays silent.
            audioSource.Stop();
        }
        if (isChack == true)
        {
            StateUpdate();
        }
    }
    void StateUpdate()
    {

        switch (state)
        {
            //開始直後の状態
            case NareStartState.Start:
                {
                    //プレイヤーに動きを止めさせる
                    if (fadeController.IsFadeIn == false)
                    {
                        // Runs only after the screen fade-in finishes. From here the player,
                        // camera and enemy updates stay frozen until EndWait.
                        m_Pausemanager.PauseOffState_ = true;
                        m_EnemyManager.isUpdate = false;
                        player.m_PlayerMoveState = PlayerMoveState.IDLE;
                        player.m_PlayerState = PlayerState.IDLE;
                        playercamera.m_CameraState = CameraState.STOP;
                        screenMask.MaskIn();
                        state = NareStartState.MaskIn;
                    }
                }
                break;
            //マスク表示中
            case NareStartState.MaskIn:
                {
                    if (screenMask.IsMoving == false && coroutinCheck == false)
                    {
                        // StartCoroutine with a string finds the method by name, so renaming
                        // NarrationWait or EndWait breaks these calls without a compile error.
                        StartCoroutine("NarrationWait");
                        coroutinCheck = true;
                    }
                }
                break;
            //テキスト表示中
            case NareStartState.TextIn:
                {
                    //テキスト表示が終了したら
                    if (count >= narrationTime[narrationIndex])
                    {
                        text[narrationIndex].enabled = false;
                        // At most one line advances per frame. count is added after the check, so
                        // the first check sees 0.
                        narrationIndex++;
                        //もし次のテキストがなければ
                        if (narrationIndex >= text.Length)
                        {
                            screenMask.MaskOut();
                            state = NareStartState.MaskOut;
                        }
                        //あればテキスト表示
                        else
                        {
                            text[narrationIndex].enabled = true;
                        }
                    }
                    count += Time.deltaTime;
                }
                break;
            //テキスト非表示中
            case NareStartState.MaskOut:
                {
                    if (screenMask.IsMoving == false && coroutinCheck == false)
                    {
                        StartCoroutine("EndWait");
                        coroutinCheck = true;
                    }
                }
                break;
            //演出完了時
            case NareStartState.End:
                {
                }
                break;
        }
    }

    //開始直後待機
    IEnumerator NarrationWait()
    {
        yield return new WaitForSeconds(1.0f);
        coroutinCheck = false;

        audioSource.Play();
        text[narrationIndex].enabled = true;
        count = 0;
        // Zeroing count as the first line appears makes every narrationTime entry relative to this
        // moment.
        state = NareStartState.TextIn;
    }

    //終了直後待機
    IEnumerator EndWait()
    {
        yield return new WaitForSeconds(1.0f);
        narecollder.SetActive(false);
        player.m_PlayerMoveState = PlayerMoveState.MOVE;
        player.m_PlayerState = PlayerState.PLAY;
        playercamera.m_CameraState = CameraState.PLAY;
        // With isChack false, Update stops stepping the state machine, and enemy updates and
        // pausing resume.
        isChack = false;
        isEndChack = true;
        coroutinCheck = false;
        m_EnemyManager.isUpdate = true;
        m_Pausemanager.PauseOffState_ = false;
        state = NareStartState.End;
    }

    void colliderchack()
    {
        // Works one way only: isChack is set here and cleared only by EndWait.
        if (m_NareStartCollider.ischack == true)
        {
            isChack = true;
        }
    }
}
