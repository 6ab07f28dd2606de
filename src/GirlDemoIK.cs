/*
 * Pins the character's left hand to a target transform during Unity's animator IK pass. Start
 * caches the Animator, then each OnAnimatorIK call copies m_RightHand's position and rotation onto
 * the left-hand goal.
 */
using UnityEngine;

public class GirlDemoIK : MonoBehaviour
{
    [Header("IK,なにも入れなくていい")]
    protected Animator m_Animator;

    [Header("女の子のLeftHandsを入れる")]
    public Transform m_RightHand;



    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    //IKを始める
    void OnAnimatorIK()
    {
        
            if (!m_Animator) return;

            //手
            if (m_RightHand != null)
            {
                // Weight 1 makes the goal override the animated hand pose completely instead of
                // blending with it.
                m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_RightHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_RightHand.rotation);
            }
        
    }
}
