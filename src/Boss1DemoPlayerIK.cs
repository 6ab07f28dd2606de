/*
 * Pins both hands of an animated character to two target transforms. Unity calls OnAnimatorIK
 * during the IK pass, and each hand gets full-weight position and rotation goals, so the targets
 * replace the animated hand pose.
 */
using UnityEngine;

public class Boss1DemoPlayerIK : MonoBehaviour
{
    public Transform m_DestinationR;
    public Transform m_DestinationL;

    //Animator取得
    Animator m_Animator;

    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        //右手の位置をIK
        m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
        // Both targets must be assigned; they are read on every IK pass, so moving them moves the
        // hands.
        m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_DestinationR.position);
        m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);
        m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_DestinationR.rotation);

        //左手の位置をIK
        m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
        m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_DestinationL.position);
        m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);
        m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_DestinationL.rotation);
    }
}
