/*
 * Keeps a UI Image pinned over a world-space target. In LateUpdate it hides the Image when the
 * target is at or behind the main camera. Otherwise it moves the RectTransform to the target's
 * screen point plus m_ofsset, and it keeps the last position while the player's ikActive flag is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPushOverlay : MonoBehaviour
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

    // =====リファレンス設定====
    public Transform m_target;             // 追従する対象の位置
    public Vector3 m_ofsset;               // 追従時のオフセット値
                                           // =====コンポーネント変数設定====
    private RectTransform m_RectTransform;  // 追従させる対象
    private Image m_Image;                  // FadeOutさせる対象
    private Player m_Player;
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
    }
    // =============================================================================
    // 更新処理
    // =============================================================================
    void Update()
    {

    }
    // =============================================================================
    // 遅延更新
    // =============================================================================
    void LateUpdate()
    {
        // In camera-local space, a z at or below zero puts the target on or behind the camera
        // plane, where a screen projection would not land where the target appears. The Image is
        // disabled there and positioning is skipped.
        if (Camera.main.transform.InverseTransformPoint(m_target.position).z <= 0)
        {
            m_Image.enabled = false;
            return;
        }
        else
        {
            m_Image.enabled = true;
        }
        // 毎フレーム、ワールド位置列から、スクリーン位置列へ計算し位置を設定する
        // ただし、alsoがアクティブなとき、癒しマーカー
        if (!m_Player.ikActive)
        {
            // Example: a target at (0, 2, 5) with m_ofsset (0, 1, 0) projects the world point (0,
            // 3, 5).
            m_RectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, m_target.position + m_ofsset);
        }
    }
}
