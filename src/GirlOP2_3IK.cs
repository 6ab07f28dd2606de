/*
 * Pins the girl's right-hand IK goal to m_RightHand's position and rotation while PlayerOP2_3IK
 * reports ISKEEP. Unity calls OnAnimatorIK during the Animator's IK pass. Start must first have
 * cached the Animator and found the PlayerOP2_3IK.
 */
using UnityEngine;

public class GirlOP2_3IK : MonoBehaviour
{

    [Header("IK,なにも入れなくていい")]
    protected Animator m_Animator;

    /// <summary>
    /// Despite the header text, this transform drives the RightHand IK goal.
    /// </summary>
    [Header("女の子のLeftHandsを入れる")]
    public Transform m_RightHand;

    PlayerOP2_3IK m_PlayerOP2_3IK;

    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();

        m_PlayerOP2_3IK = FindObjectOfType<PlayerOP2_3IK>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnAnimatorIK()
    {
        // ISKEEP becomes true once the player's timer passes keeptime_, and nothing in
        // PlayerOP2_3IK clears it. So once the hold starts, it lasts for the rest of the scene.
        if (m_PlayerOP2_3IK.ISKEEP)
        {
            if (!m_Animator) return;

            if (m_RightHand != null)
            {
                // Weights of 1 make the IK target fully override the animated hand.
                m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

                m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_RightHand.rotation);
            }
        }
    }
}
