/*
 * Sets this character's right-hand IK and look-at target from its state during the Animator's IK
 * pass. Start sets the state to Normal, and other code can change the public field. The Down,
 * LookRain and LookLight cases choose which target is used, and any other state sets the right
 * hand's IK weights to zero.
 */
using UnityEngine;

public class PlayerDemo : MonoBehaviour
{
    [Header("IK右手")]
    public GameObject rightHandAnchor;
    [Header("IK頭_女の子を見る")]
    public GameObject lookGirlTarget;
    [Header("IK頭_雨を見る")]
    public GameObject lookRainTarget;
    [Header("IK頭_光を見る")]
    public GameObject lookLightTarget;

    //ウェイト
    [SerializeField, Range(0, 1f)]
    private float lookTotalWeight;
    /// <summary>
    /// These sliders are passed unchanged to SetLookAtWeight in every look-at case. Range limits
    /// them to 0 to 1 only in the Inspector.
    /// </summary>
    [SerializeField, Range(0, 1f)]
    private float bodyWeight;
    [SerializeField, Range(0, 1f)]
    private float headWeight;
    [SerializeField, Range(0, 1f)]
    private float eyeWeight;

    public Demo_3_2State state;

    Animator animator;

    // Use this for initialization
    void Start()
    {
        state = Demo_3_2State.Normal;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnAnimatorIK(int layerIndex)
    {
        switch (state)
        {
            // Down pins the right hand to its anchor at full weight and turns the look-at toward
            // the girl target. Each part is skipped if its target object is missing.
            case Demo_3_2State.Down:


                if (rightHandAnchor != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);

                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandAnchor.transform.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandAnchor.transform.rotation);

                }

                if (lookGirlTarget != null)
                {
                    animator.SetLookAtWeight(lookTotalWeight, bodyWeight, headWeight, eyeWeight);
                    animator.SetLookAtPosition(lookGirlTarget.transform.position);
                }

                break;
            case Demo_3_2State.LookRain:

                if (lookRainTarget != null)
                {
                    animator.SetLookAtWeight(lookTotalWeight, bodyWeight, headWeight, eyeWeight);
                    animator.SetLookAtPosition(lookRainTarget.transform.position);
                }

                break;
            case Demo_3_2State.LookLight:

                if (lookLightTarget != null)
                {
                    animator.SetLookAtWeight(lookTotalWeight, bodyWeight, headWeight, eyeWeight);
                    animator.SetLookAtPosition(lookLightTarget.transform.position);
                }

                break;
            // Normal and any other state set the right hand's weights to zero so it follows the
            // animation, and no look-at is set.
            default:
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);

                break;
        }

    }

}
