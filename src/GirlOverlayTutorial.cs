/*
 * Pins an Image over a world target and fades it from Player_Tutorial's handChack and ikActive
 * flags alone. Each frame Update runs FadeIn and then FadeOut, and both move the shared alpha.
 * LateUpdate hides the Image behind the camera while PlayerCamera exists. Otherwise it places the
 * Image at the target's screen point plus m_ofsset unless ikActive is set. Start captures the
 * Image's starting colour, so the fades change only its alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlOverlayTutorial : MonoBehaviour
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
    // =====リファレンス設定====
    public Transform m_target;             // 追従する対象の位置
    public Vector3 m_ofsset;               // 追従時のオフセット値
                                           // =====コンポーネント変数設定====
    private RectTransform m_RectTransform;  // 追従させる対象
    private Image m_Image;                  // FadeOutさせる対象
    private Player_Tutorial m_Player;
    private EnemyManager m_EnemyManager;
    private DirectionCamera m_DirectionCamera;  // ボス撃破条件
    private PlayerCamera m_PlayerCamera;        // stage2ゴール条件

    // =============================================================================
    // 初期化
    // =============================================================================
    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        m_Image = GetComponent<Image>();
        m_Player = FindObjectOfType<Player_Tutorial>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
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

        // Without a PlayerCamera object the behind-camera test is skipped, and Image.enabled keeps
        // its last value.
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
        // ただし、alsoがアクティブなとき
        if (!m_Player.ikActive)
        {
            m_RectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, m_target.position + m_ofsset);
        }

    }

    private void FadeIn()  // フェードイン
    {
        // With handChack false and isOverlay false, both this branch and FadeOut's second branch
        // subtract deltaTime / fadeSpeed. The drop therefore runs at double rate until alpha first
        // reaches zero.
        if (!m_Player.handChack && !m_Player.ikActive)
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
        else if (m_Player.handChack && !m_Player.ikActive)
        {
            // With handChack true, alpha climbs by deltaTime / fadeSpeed toward one. FadeOut adds
            // another step while isOverlay is true, so after a full fade-down the rise runs at
            // double rate.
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
        else if (m_Player.ikActive)
        {
            // While ikActive is set neither FadeOut branch applies, so alpha only sinks here, at
            // noactivespeed, until it is at or below zero.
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

    private void FadeOut() // フェードアウト
    {
        if (m_Player.handChack && !m_Player.ikActive)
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
        else if (!m_Player.handChack && !m_Player.ikActive)//半透明から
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
        // Both functions run every frame. For each handChack and ikActive combination at most one
        // branch of each matches, and their steps add up.
        FadeIn();
        FadeOut();
    }

    // 色の設定
    private void SetColor()
    {
        m_Image.color = new Color(red, green, blue, alpha);
    }
}
