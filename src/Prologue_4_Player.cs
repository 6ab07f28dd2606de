/*
 * Pins this character's right hand to the leftHandAnchor object during the IK pass while ikActive
 * is set.
 */
using UnityEngine;

public class Prologue_4_Player : MonoBehaviour
{
    [Header("IK左手")]
    public GameObject leftHandAnchor;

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
        if (ikActive && leftHandAnchor != null)
        {

            //LeftHandは左側と分かりづらかったため、左右逆転させて、ここではRightHand指定にしていますが、必要に応じて変更してください
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
            // Only position uses the weight field. Rotation is applied at full weight, so the
            // hand's orientation matches the anchor even when its position only partly follows.
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);

            animator.SetIKPosition(AvatarIKGoal.RightHand, leftHandAnchor.transform.position);
            animator.SetIKRotation(AvatarIKGoal.RightHand, leftHandAnchor.transform.rotation);

            
        }
    }

}
