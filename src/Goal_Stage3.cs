/*
 * Latches IsGoal to true once a collider tagged Player enters this trigger, and nothing here sets
 * it back.
 */
using UnityEngine;

public class Goal_Stage3 : MonoBehaviour
{
    private bool m_isGoal;

    public bool IsGoal
    {
        get { return m_isGoal; }
    }

    /// <summary>
    /// Playerとの衝突判定
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            m_isGoal = true;
        }
    }

}//class_end
