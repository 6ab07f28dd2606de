/*
 * Pins this character's hands to two anchor objects during the Animator's IK pass whenever
 * ikActive is set.
 */
using UnityEngine;

public class EnemyDemo : MonoBehaviour
{
    [Header("IK右手")]
    public GameObject rightHandAnchor;
    [Header("IK左手")]
    public GameObject leftHandAnchor;

    public bool ikActive = false;

    Animator animator;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this only when IK Pass is enabled on the Animator layer. Each hand is pinned to
    /// its anchor at full position and rotation weight.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (!ikActive)
        {
            return;
        }

        // Each anchor is checked on its own, so a missing one leaves only that hand to the
        // animation.
        if (rightHandAnchor != null)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);

            animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandAnchor.transform.position);
            animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandAnchor.transform.rotation);

        }

        if (leftHandAnchor != null)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);

            animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandAnchor.transform.position);
            animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandAnchor.transform.rotation);

          
        }
    }

}
