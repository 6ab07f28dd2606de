/*
 * Pins the character's right hand to m_RightHand once a delay has passed. Update adds 0.1 per
 * second to delta_time, mirrors it into debug, and sets isik when it reaches IKtime. From then on,
 * OnAnimatorIK applies full position and rotation weight on every IK pass. For example, an IKtime
 * of 0.3 enables the hand after about 3 s.
 */
using UnityEngine;

public class PlayerTutorialIK : MonoBehaviour
{

    [Header("IK")]
    protected Animator m_Animator;

    [Header("プレイヤーのRightHandsを入れる")]
    public Transform m_RightHand;                //右手

    float delta_time;
    [Header("IKを入れる時間"), SerializeField]
    float IKtime;

    [SerializeField]
    float debug;

    public bool isik;

    // Use this for initialization
    void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        delta_time += 0.1f * Time.deltaTime;
        debug = delta_time;

        if (delta_time >= IKtime)
        {
            isik = true;
        }
    }
    void OnAnimatorIK()             //IKの処理
    {
        if (isik)      //IKを入れる時間を過ぎた時
        {

            if (!m_Animator) { return; }

            //右手も繋ぐならこのような要領で組み込めばよいです//
            if (m_RightHand != null)          // right handが入って空じゃない時のみ
            {
                m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);      //空から右手へ変更
                m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHand.position);         //空の座標を右手に入れる
                m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_RightHand.rotation);       //空のQuartanionを右手に入れる
            }
        }
    }
}
