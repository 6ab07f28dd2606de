/// <summary>
/// Ten members numbered 0 to 9. Inserting one shifts every later value, including ones stored as
/// integers.
/// </summary>
public enum BossState
{
    /// <summary>
    /// 一段階目動く
    /// </summary>
    Move_1,
    /// <summary>
    /// 一段階目攻撃
    /// </summary>
    Attack_1,
    /// <summary>
    /// 一段階目ひれ伏して折る
    /// </summary>
    Knockdown_1,
    /// <summary>
    /// 二段階目動く
    /// </summary>
    Move_2,
    /// <summary>
    /// 二段階目攻撃
    /// </summary>
    Attack_2,
    /// <summary>
    /// 二段階目ひれ伏して折る
    /// </summary>
    Knockdown_2,
    /// <summary>
    /// 三段階目動く
    /// </summary>
    Idle_3,
    /// <summary>
    /// 三段階目攻撃
    /// </summary>
    Attack_3,
    /// <summary>
    /// 三段階目ひれ伏して折る
    /// </summary>
    Knockdown_3,
    /// <summary>
    /// 最後攻撃
    /// </summary>
    LastAttackDirection
}
