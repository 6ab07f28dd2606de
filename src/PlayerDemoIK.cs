/*
 * Pins the character's right hand to the transform in m_LeftHand at full position and rotation
 * weight on each IK pass. Unity calls OnAnimatorIK only for Animator layers with IK Pass enabled.
 */
using UnityEngine;

public class PlayerDemoIK : MonoBehaviour
{
    [Header("IK")]
    protected Animator m_Animator;
    [Header("プレイヤーのRightHandsを入れる")]
    public Transform m_LeftHand;

    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnAnimatorIK()
    {
        if (!m_Animator) { return; }
        if (m_LeftHand != null)
        {
            m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
            m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_LeftHand.position);
            m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_LeftHand.rotation);
        }
    }
}
