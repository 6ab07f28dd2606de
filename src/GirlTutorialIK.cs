/*
 * Pins the girl's left hand to m_LeftHand during Unity's IK pass whenever the tutorial player
 * script's isik flag is set, using the Animator on this object and a player script found by type
 * in Start.
 */
using UnityEngine;

public class GirlTutorialIK : MonoBehaviour
{
    #region プラベ

    private PlayerTutorialIK m_PlayerTutorialIK;

    #endregion

    #region プラベ

    [Header("IK,なにも入れなくていい")]
    protected Animator m_Animator;
    [Header("女の子のLeftHandsを入れる")]
    public Transform m_LeftHand;

    #endregion

    #region Generalメソッド

    // Use this for initialization
    void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_PlayerTutorialIK = FindObjectOfType<PlayerTutorialIK>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnAnimatorIK()
    {
        if (m_PlayerTutorialIK.isik == true)
        {
            if (!m_Animator)
            {
                return;
            }
            if (m_LeftHand != null)
            {
                // Weights of 1 make the IK target fully replace the animated hand's position and
                // rotation.
                m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_LeftHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_LeftHand.rotation);
            }
        }
    }
    #endregion
}
