/*
 * Marks the goal reached once a Player-tagged collider enters while _PlayerHandKeep is true, or on
 * any entry when stage3 is set; nothing resets it.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
    // ゴールしたかどうか
    private bool m_isGoal = false;
    public bool IsGoal { get { return m_isGoal; } } // プロパティ( ゴールしたかどうか = IsGoal )

    public bool stage3;

    // 当たった時の処理 //
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (other.GetComponent<Player>()._PlayerHandKeep == true || stage3 == true) m_isGoal = true;
        }
    }
}
