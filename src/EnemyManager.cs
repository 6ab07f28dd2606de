/*
 * Holds enemy tuning values set in the Inspector, plus two shared flags exposed as properties.
 * EnemyAlpha reads the wait, fade, half-visible alpha and recover values. PlayerActiveArea checks
 * DraggingGirl, and Stage2_Enemy_Destroy passes respownWaitTime to Enemy.Die.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    [Header("復活するか否か")]
    public bool notRespown = true;

    /// <summary>
    /// EnemyAlpha adds Time.deltaTime against this value, so it is measured in seconds.
    /// </summary>
    [Header("フェードまでに待つ時間(秒数で指定)")]
    public float visibleChangeWaitTime;

    /// <summary>
    /// EnemyAlpha divides the alpha change by this to get a per-frame step, so this value acts as a
    /// number of frames.
    /// </summary>
    [Header("フェードにかかる時間(フレームで指定)")]
    public float fadeWaitTime;

    [Header("半透明時のアルファ値")]
    public float halfVisibleAlpha;

    /// <summary>
    /// Compared against EnemyAlpha's VisibleTime_, which grows by Time.deltaTime while the enemy is
    /// Visible.
    /// </summary>
    [Header("水弾を受けてから回復するまでの時間")]
    public float recoverTime;

    [Header("死亡後、復活までに待つ時間")]
    public float respownWaitTime;

    [Header("追跡する時間")]
    public float chasingTime;

    [Header("引きずり救出後、復活までに待つ時間")]
    public float draggedRespawnWaitTime;

    [Header("警戒時に待つ時間")]
    public float vigilanceWaitTime;

    [Header("振り向き時のスピード")]
    public float vigilanceRotationSpeed;

    [Header("怯える範囲")]
    public float afraidDistance;

    [Header("女の子を引きずる範囲")]
    public float dragDistance;

    [Header("女の子を引きずる深さ")]
    public float dragDepth;

    [Header("引きずる前の回転速度")]
    public float dragRotationSpeed;

    [Header("救出するときのスピード")]
    public float pullSpeed;

    [Header("一回の救出の限度")]
    public float pullLimit;

    [Header("IK右手")]
    public Transform rightHandAnchor;

    [Header("IK左手")]
    public Transform leftHandAnchor;

    [Header("引きずりエフェクト")]
    public GameObject dragEffect;

    [Header("死亡エフェクト")]
    public GameObject deadEffect;

    private bool dragEnd_;
    /// <summary>
    /// SerializeField shows this private flag in the Inspector, even though other code changes it
    /// only through DraggingGirl.
    /// </summary>
    [SerializeField]
    private bool draggingGirl_;

    public bool isUpdate = true;

    [Header("効果音")]
    public AudioClip[] audioClips;

    [Header("ボイス")]
    public AudioClip[] voiceClips;

    private void Start()
    {
        // Both flags are reset to false whenever this object starts.
        dragEnd_ = false;
        draggingGirl_ = false;
    }

    private void Update()
    {
    }

    public bool DragEnd
    {
        get { return dragEnd_; }
        set { dragEnd_ = value; }
    }
    public bool DraggingGirl
    {
        get { return draggingGirl_; }
        set { draggingGirl_ = value; }
    }
}
