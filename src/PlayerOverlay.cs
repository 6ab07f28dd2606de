/*
 * Pins an Image over a world target and fades it from Player's ikActive and playerRunChack flags.
 * Each frame Update runs LastFade, which chooses a mode by object name. Boss fades run while a
 * DirectionCamera object exists, and a plain fade-out runs when no PlayerCamera exists. Otherwise
 * FadeIn and then FadeOut run, sharing and stepping alpha. LateUpdate moves the Image only while
 * ikActive is set, the player is not running and the left stick reads exactly zero; in all other
 * cases it keeps its last screen position.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerOverlay : MonoBehaviour
{
    // =============================================================================
    // プライベート
    // =============================================================================
    private bool isOverlay;
    private float red;
    private float green;
    private float blue;
    private float alpha;
    private float waittime;
    // =============================================================================
    // パブリック
    // =============================================================================
    public float fadeSpeed;
    /// <summary>
    /// The divisor for the fade-down used when ikActive is false, in boss mode while
    /// IsDirectionBetween is set, and in the stage-goal fade. Larger values give slower fades.
    /// </summary>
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
            // L_stickX and L_stickY are compared with exact zero, so any residual stick value
            // leaves the Image where it was.
            m_RectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, m_target.position + m_ofsset);
        }

    }
    private void FadeIn()  // フェードイン
    {
        // Example with ikActive true, the player running and isOverlay false: fadeSpeed 0.5 and
        // deltaTime 0.02 give a step of 0.04. FadeIn and FadeOut's second branch each subtract it,
        // so alpha goes from 1 to 0 in about 13 frames.
        if (m_Player.playerRunChack && m_Player.ikActive)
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
        else if (!m_Player.playerRunChack && m_Player.ikActive)
        {
            // This is the standing-with-ikActive case: alpha rises one step toward one, plus
            // FadeOut's step while isOverlay is true. FadeOut's first branch calls SetColor after
            // this, so the Image shows the updated alpha in the same frame.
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
        else if (!m_Player.ikActive)  // この時点でプラグが抜けてる状態
        {
            //プレイヤーの影を徐々に濃くするだけ
            SetColor();
            // With ikActive false FadeOut changes nothing, so this noactivespeed fade-down is the
            // only movement. It stops once alpha is at or below zero.
            if (alpha <= 0.0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= Time.deltaTime / noactivespeed;
            }
        }
    }

    private void FadeOut() // フェードアウト
    {
        if (!m_Player.playerRunChack && m_Player.ikActive)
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
        else if (m_Player.playerRunChack && m_Player.ikActive)//半透明から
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

    void BossFadeIn()  // フェードイン
    {
        // In the boss variant, IsDirectionBetween being true sends both functions to the
        // noactivespeed fade-down, the same as ikActive being false.
        if (m_Player.playerRunChack && m_Player.ikActive && !m_DirectionCamera.IsDirectionBetween)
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
        else if (!m_Player.playerRunChack && m_Player.ikActive && !m_DirectionCamera.IsDirectionBetween)
        {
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
        else if (!m_Player.ikActive || m_DirectionCamera.IsDirectionBetween)  // この時点でプラグが抜けてる状態
        {
            //プレイヤーの影を徐々に濃くするだけ
            SetColor();
            if (alpha <= 0.0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= Time.deltaTime / noactivespeed;
            }
        }
    }

    void BossFadeOut() // フェードアウト
    {
        if (!m_Player.playerRunChack && m_Player.ikActive && !m_DirectionCamera.IsDirectionBetween)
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
        else if (m_Player.playerRunChack && m_Player.ikActive && !m_DirectionCamera.IsDirectionBetween)//半透明から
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
    void Stage2GoalFade()
    {
        // 半透明から
        SetColor();
        // Runs regardless of player state whenever neither DirectionCamera nor PlayerCamera is
        // found.
        if (alpha <= 0.0f)
        {
            alpha = alpha;
        }
        else
        {
            alpha -= Time.deltaTime / noactivespeed;
        }
    }

    void LastFade()
    {
        // Boss mode is tested first, so a DirectionCamera object overrides the PlayerCamera check.
        // m_DirectionCamera is refreshed before the boss functions read it.
        if (GameObject.Find("DirectionCamera") != null)  // ボス撃破後
        {
            // It may have been inactive when Start looked for it.
            m_DirectionCamera = GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>();
            BossFadeIn();
            BossFadeOut();
        }
        else if (GameObject.Find("PlayerCamera") == null)  // このスクリプトはPlayerCameraと一緒になければ機能しない
        {
            Stage2GoalFade();
        }
        else
        {
            FadeIn();
            FadeOut();
        }
    }

    // 色の設定
    private void SetColor()
    {
        m_Image.color = new Color(red, green, blue, alpha);
    }
}
