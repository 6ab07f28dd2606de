/*
 * Pins a UI Image over a world target and fades its alpha from player and scene state. Each frame
 * Update runs LastFade, which picks a mode by object name. Boss mode runs while a DirectionCamera
 * object exists. An unconditional fade-out runs when no PlayerCamera exists. Otherwise FadeIn and
 * then FadeOut run, and both move the shared alpha every frame. LateUpdate then places the Image
 * at the target's screen point unless ikActive is set. SetColor writes the RGB captured in Start
 * together with the current alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlOverlay : MonoBehaviour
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
    /// <summary>
    /// The divisor for the fade-down used while ikActive or DraggingGirl is set, in boss mode while
    /// IsDirectionBetween is set, and in the stage-goal mode.
    /// </summary>
    public float noactivespeed;
    // =====リファレンス設定====
    public Transform m_target;             // 追従する対象の位置
    public Vector3 m_ofsset;               // 追従時のオフセット値
                                           // =====コンポーネント変数設定====
    private RectTransform m_RectTransform;  // 追従させる対象
    private Image m_Image;                  // FadeOutさせる対象
    private Player m_Player;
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
        m_Player = FindObjectOfType<Player>();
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
        if (GameObject.Find("PlayerCamera") != null)
        {
            // This is checked only while PlayerCamera exists. Without it, Image.enabled keeps
            // whatever value it last had.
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
        // Example with handChack, ikActive and DraggingGirl all false and isOverlay false:
        // fadeSpeed 2 and deltaTime 0.02 give a step of 0.01. This branch and FadeOut's second
        // branch each subtract it, so alpha falls 0.02 a frame and goes from 1 to 0 in about 50
        // frames. After that only FadeOut lowers it, and only while it is above zero.
        if (!m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl)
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
        else if (m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl)
        {
            // SetColor runs before the step here. FadeOut's first branch then adds its own step
            // when isOverlay is true and writes the colour again in the same frame.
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
        else if (m_Player.ikActive || m_EnemyManager.DraggingGirl)
        {
            // Neither FadeOut branch matches while ikActive or DraggingGirl is set, so this is the
            // only change to alpha in that state.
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
        if (m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl)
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
        else if (!m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl)//半透明から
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
        // This uses the same three-way split as FadeIn, but IsDirectionBetween acts like ikActive
        // and routes to the noactivespeed fade-down.
        if (!m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl && !m_DirectionCamera.IsDirectionBetween)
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
        else if (m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl && !m_DirectionCamera.IsDirectionBetween)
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
        else if (m_Player.ikActive || m_EnemyManager.DraggingGirl || m_DirectionCamera.IsDirectionBetween)  // 半透明から
        {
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
        if (m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl && !m_DirectionCamera.IsDirectionBetween)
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
        else if (!m_Player.handChack && !m_Player.ikActive && !m_EnemyManager.DraggingGirl && !m_DirectionCamera.IsDirectionBetween)//半透明から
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
        // Lowers alpha at noactivespeed, whatever the player state, until it is at or below zero.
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
        // Order matters here. Boss mode wins whenever DirectionCamera exists, and BossFadeIn and
        // BossFadeOut read m_DirectionCamera, which is refreshed just before they run.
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
