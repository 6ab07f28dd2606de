/*
 * Fades a tip Image in, holds it, then fades it out, keeping the camera and player stopped while
 * it is shown and releasing them afterwards. Update starts a Wait coroutine every frame; each one
 * waits a second while the tip is still opening and then calls FadeIn. Update also calls FadeOut
 * directly. FadeIn raises alpha and, once alpha is full, sets fadechack on a ButtonB press or
 * after a timer. FadeOut then lowers alpha and, on reaching zero, restores the player and sets
 * TipsFadeEnd, which ActiveSwitch reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsUIFade : MonoBehaviour
{
    // =============================================================================
    // プライベート
    // =============================================================================
    private float red;
    private float green;
    private float blue;
    private float alpha;
    private float L_StickX;
    private float L_StickY;
    private float R_StickX;
    private float R_StickY;
    /// <summary>
    /// This is the timer for the automatic close. After alpha is full it grows by 0.1 × deltaTime
    /// per FadeIn call, so reaching 0.5 takes about five seconds of once-per-frame calls.
    /// </summary>
    private float count;

    private bool fadechack;    // 移行
    private bool upend;        // 移行
    /// <summary>
    /// This is set once, when the fade-out first reaches zero, and this class never clears it.
    /// </summary>
    public bool TipsFadeEnd;   // DeathTips用
    private bool downend;      // 移行
    private bool hasDeathTips;         // dethTipsであるか

    private GameObject SE_;     // FadeInSE
    private GameObject SE_2;    // FadeOutSE
 

    // =============================================================================
    // パブリック
    // =============================================================================
    [Header("FadeInする速さ")]
    [SerializeField]
    private float fadeInspeed;
    [Header("FadeOutする速さ")]
    [SerializeField]
    private float fadeOutspeed;



    private Image m_image;
    private Player m_Player;
    private Player_Tutorial m_Player_Tutorial;
    private PlayerCamera m_PlayerCamera;
    private DeathTips m_DeathTips;

    // =============================================================================
    // 初期化
    // =============================================================================
    void Start()
    {
        // 移行、ユニティちゃん
        if (GameObject.Find("Player") != null)
        {
            m_Player = FindObjectOfType<Player>();
        }
        if (GameObject.Find("Player_Tutorial") != null)
        {
            m_Player_Tutorial = FindObjectOfType<Player_Tutorial>();
        }
        if (GameObject.Find("PlayerCamera") != null)
        {
            m_PlayerCamera = FindObjectOfType<PlayerCamera>();
        }
        if (GameObject.Find("DeathTips") != null)
        {
            m_DeathTips = FindObjectOfType<DeathTips>();
            hasDeathTips = true;
        }
        // GameObject.Find returns only active objects. SE and SE_2 must therefore exist and be
        // active when Start runs, or the SetActive calls below throw on a null reference.
        SE_ = GameObject.Find("SE");
        SE_2 = GameObject.Find("SE_2");
        SE_2.SetActive(false);
        SE_.SetActive(false);

        m_image = GetComponent<Image>();
        red = m_image.color.r;
        green = m_image.color.g;
        blue = m_image.color.b;
        alpha = m_image.color.a;
    }
    // =============================================================================
    // 更新処理
    // =============================================================================
    void Update()
    {
        L_StickX = Input.GetAxis("LeftStickX");
        L_StickY = Input.GetAxis("LeftStickY");
        R_StickX = Input.GetAxis("RightStickX");
        R_StickY = Input.GetAxis("RightStickY");
        // A new coroutine starts each frame. After the first second, one finishes roughly every
        // frame, so FadeIn runs about once per frame while the tip is open.
        StartCoroutine(Wait());
        FadeOut();
    }

    private void FadeIn()  // フェードイン
    {

        // ボタンでスタート、移行
        if (!fadechack)
        {
            // プレイヤーをストップ
            ChangeState();
            // ゆっくりと不透明に
            if (!upend)
            {
                alpha += Time.deltaTime / fadeInspeed;
            }
            // 色の要素0のalpha値にaplha値を代入
            SetColor();

            // アルファ値が1以上になったら
            if (alpha >= 1.0f)
            {
                // Example at 60 frames per second: a deltaTime of about 0.0167 adds about 0.00167
                // per call, so count reaches 0.5 after about 300 calls.
                count += 0.1f * Time.deltaTime;
                // フラグフェードインさせる
                upend = true;
                // Stage1 and death tips wait for ButtonB. Other scenes close by timer. The order
                // matters, because the NO_TUTORIAL check comes before hasDeathTips.
                if (GameObject.Find("Stage1") != null)
                {
                    // GetButtonDown is true only in the frame the button goes down. Coroutines
                    // resume after Update in that same frame, so this check sees the press.
                    if (Input.GetButtonDown("ButtonB"))
                    {
                        SE_.SetActive(false);
                        SE_2.SetActive(true);
                        fadechack = true;
                    }
                }
                else if (GameObject.Find("NO_TUTORIAL") == null)
                {
                    if (count >= 0.5f)
                    {
                        SE_.SetActive(false);
                        SE_2.SetActive(true);
                        fadechack = true;
                    }
                }
                else if (hasDeathTips)
                {
                    if (Input.GetButtonDown("ButtonB"))
                    {
                        SE_.SetActive(false);
                        SE_2.SetActive(true);
                        fadechack = true;
                    }
                }
                else if (count >= 0.5f)
                {
                    SE_.SetActive(false);
                    SE_2.SetActive(true);
                    fadechack = true;
                }
            }
        }
    }

    private void FadeOut() // フェードアウト
    {
        // ボタンでスタート、移行
        if (fadechack)
        {
            // ゆっくりと透明に
            alpha -= Time.deltaTime / fadeOutspeed;
            // alpha has no floor, so it keeps falling below zero after the tip has closed. The
            // downend flag limits the release below to a single run.
            SetColor();

            // アルファ値が0以下になったら
            if (alpha <= 0.0f && !downend)
            {
                // プレイヤーを再び動かす
                ResetState();
                // TipsFadeEnd、DeathTips用
                TipsFadeEnd = true;
                // フラグフェードインさせる
                downend = true;
            }
        }

    }
    // 移行
    void ChangeState()
    {
        // ChangeState runs on every FadeIn call while the tip is open, so the STOP and IDLE states
        // are reapplied each time even if other code changes them in between.
        if (GameObject.Find("PlayerCamera") != null)
        {
            m_PlayerCamera.m_CameraState = CameraState.STOP;
        }
        // Player takes precedence: Player_Tutorial is updated only when no object named Player is
        // found. Both branches use references cached in Start.
        if (GameObject.Find("Player") != null)
        {
            m_Player.m_PlayerState = PlayerState.IDLE;
            m_Player.m_PlayerMoveState = PlayerMoveState.IDLE;
        }
        else if (GameObject.Find("Player_Tutorial") != null)
        {
            m_Player_Tutorial.m_PlayerState = Player_Tutorial.PlayerState.IDLE;
            m_Player_Tutorial.m_PlayerMoveState = Player_Tutorial.PlayerMoveState_T.IDLE;
        }
    }
    void ResetState()
    {
        if (GameObject.Find("PlayerCamera") != null)
        {
            m_PlayerCamera.m_CameraState = CameraState.PLAY;
        }
        if (GameObject.Find("Player") != null)
        {
            m_Player.m_PlayerState = PlayerState.PLAY;
            m_Player.m_PlayerMoveState = PlayerMoveState.MOVE;
        }
        else if (GameObject.Find("Player_Tutorial") != null)
        {
            m_Player_Tutorial.m_PlayerState = Player_Tutorial.PlayerState.PLAY;
            m_Player_Tutorial.m_PlayerMoveState = Player_Tutorial.PlayerMoveState_T.MOVE;
        }
    }
    IEnumerator Wait()
    {
        if (!fadechack)
        {
            yield return new WaitForSeconds(1f);
        }
        // The fade in sound is enabled only until the tip starts closing. FadeIn itself does
        // nothing once fadechack is true.
        if (!fadechack)
            SE_.SetActive(true);
        FadeIn();
    }

    // 色の設定
    private void SetColor()
    {
        m_image.color = new Color(red, green, blue, alpha);
    }

}
