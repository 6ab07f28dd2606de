/*
 * Pins an Image over a world target and fades its alpha from Player.playerRunChack alone. Each
 * frame Update runs FadeIn and then FadeOut, which share alpha and both step it. LateUpdate hides
 * the Image behind the camera while PlayerCamera exists. It moves the Image only while ikActive is
 * set, the player is not running and the left stick reads exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterOverlay : MonoBehaviour
{
    // =============================================================================
    // プライベート
    // =============================================================================
    private bool isOverlay;
    private float red;
    private float green;
    private float blue;
    private float alpha;
    // =============================================================================
    // パブリック
    // =============================================================================
    public float fadeSpeed;
    public float noactivespeed;
    public float pospla_x;
    public float pospla_y;
    // =====リファレンス設定====
    public Transform m_target;             // 追従する対象の位置
    public Vector3 m_ofsset;               // 追従時のオフセット値
                                           // =====コンポーネント変数設定====
    private RectTransform m_RectTransform;  // 追従させる対象
    private Image m_Image;                  // FadeOutさせる対象
    private Player m_Player;
    private DirectionCamera m_DirectionCamera;  // ボス撃破条件

    // =============================================================================
    // 初期化
    // =============================================================================
    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        m_Image = GetComponent<Image>();
        m_Player = FindObjectOfType<Player>();
        red = m_Image.color.r;
        green = m_Image.color.g;
        blue = m_Image.color.b;
        alpha = m_Image.color.a;
        m_DirectionCamera = FindObjectOfType<DirectionCamera>();

    }
    // =============================================================================
    // 更新処理
    // =============================================================================
    void Update()
    {
        LastFade();
    }
    // =============================================================================
    // 遅延更新
    // =============================================================================
    void LateUpdate()
    {
        // This check applies only while PlayerCamera exists; otherwise Image.enabled keeps its
        // last value.
        if (GameObject.Find("PlayerCamera") != null)
        {
            if (Camera.main.transform.InverseTransformPoint(m_target.position).z <= 0)
            {
                m_Image.enabled = false;
                return;
            }
            else
            {
                m_Image.enabled = true;
            }
        }

        // 毎フレーム、ワールド位置列から、スクリーン位置列へ計算し位置を設定する
        // ただし、alsoがアクティブなとき、左スティックの入力が反応してるとき、癒しマーカー
        if (m_Player.ikActive && !m_Player.playerRunChack && m_Player.L_stickX == 0 && m_Player.L_stickY == 0)
        {
            m_RectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, m_target.position + m_ofsset);
        }

    }

    private void FadeIn()  // フェードイン
    {
        // Example while running, with fadeSpeed 1 and deltaTime 0.02: this branch and FadeOut's
        // else branch each subtract 0.02 while isOverlay is false. Alpha falls 0.04 a frame and
        // empties from 1 in about 25 frames. After that only FadeOut lowers it, stopping at or
        // below zero.
        if (m_Player.playerRunChack)
        {
            // isOverlay=falseなら...
            if (!isOverlay)
                // ゆっくりと透明に
                alpha -= Time.deltaTime / fadeSpeed;

            // 色の要素0のalpha値にaplha値を代入
            SetColor();

            // アルファ値が0以下になったら
            if (alpha <= 0.0f)
            {
                // フラグフェードインさせる
                isOverlay = true;
            }
        }
        else
        {
            // When not running, alpha rises one step until it is at or above one, and FadeOut adds
            // a second step while isOverlay is true.
            SetColor();

            if (alpha >= 1.0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha += Time.deltaTime / fadeSpeed;
            }
        }
    }

    private void FadeOut() // フェードアウト
    {
        if (!m_Player.playerRunChack)
        {
            // isOvelayがtrueなら...
            if (isOverlay)
                // ゆっくりと不透明に
                alpha += Time.deltaTime / fadeSpeed;

            // 色の要素0のalpha値にaplha値を代入
            SetColor();

            // アルファ値が1以上になったら
            if (alpha >= 1.0f)
            {
                // フラグフェードインさせる
                isOverlay = false;
            }
        }
        else //半透明から
        {
            SetColor();
            if (alpha <= 0.0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= Time.deltaTime / fadeSpeed;
            }
        }
    }

    void LastFade()
    {
        // Each function is a plain if/else on playerRunChack, so exactly one branch of each runs
        // every frame and both contribute.
        FadeIn();
        FadeOut();
    }

    // 色の設定
    private void SetColor()
    {
        m_Image.color = new Color(red, green, blue, alpha);
    }
}
