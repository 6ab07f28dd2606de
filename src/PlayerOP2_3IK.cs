/*
 * Runs a timer at a tenth of game time. Once the timer reaches keeptime_, OnAnimatorIK latches
 * isKeep and pins the player's left-hand IK goal to m_LeftHand's position and rotation.
 * GirlOP2_3IK reads ISKEEP to start its own right-hand hold, so both hands join together.
 */
using UnityEngine;

public class PlayerOP2_3IK : MonoBehaviour
{

    [Header("IK")]
    protected Animator m_Animator;

    /// <summary>
    /// Despite the header text, this transform drives the LeftHand IK goal.
    /// </summary>
    [Header("プレイヤーのRightHandsを入れる")]
    public Transform m_LeftHand;

    /// <summary>
    /// Measured in delta_time units. For example, 1.5 means hands join after about 15 seconds.
    /// </summary>
    [Header("手を繋ぎだす時間")]
    [SerializeField]
    float keeptime_;

    [SerializeField]
    float debug;

    float delta_time;

    bool isKeep;

    public bool ISKEEP
    {
        get { return isKeep; }
    }

    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        delta_time += 0.1f * Time.deltaTime;
        debug = delta_time;
    }

    void OnAnimatorIK()
    {
        if (delta_time >= keeptime_)
        {
            // Latched true. Nothing in this class clears it, and GirlOP2_3IK reads it through
            // ISKEEP.
            isKeep = true;

            if (!m_Animator) return;

            if (m_LeftHand != null)
            {
                m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);

                m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_LeftHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_LeftHand.rotation);
            }
        }
    }
}
