/*
 * Pins this character's left hand to the rightHandAnchor object during the IK pass while ikActive
 * is set.
 */
using UnityEngine;

public class Prologue_4_Girl : MonoBehaviour
{
    [Header("IK右手")]
    public GameObject rightHandAnchor;

    [Header("ウェイト")]
    public float weight;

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

    void OnAnimatorIK(int layerIndex)
    {
        if (ikActive && rightHandAnchor != null)
        {
          
            // Position uses weight, so a value between 0 and 1 blends the hand partway toward the
            // anchor. Rotation always matches the anchor fully.
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);

            animator.SetIKPosition(AvatarIKGoal.LeftHand, rightHandAnchor.transform.position);
            animator.SetIKRotation(AvatarIKGoal.LeftHand, rightHandAnchor.transform.rotation);

          
        }
    }

}
