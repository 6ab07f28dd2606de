/// <summary>
/// The first three values match GirlStateH and GirlState_T. BOSSFINAL, 3, exists only here.
/// </summary>
public enum GirlState
{
    /// <summary>
    ///待機
    /// </summary>
    IDLE = 0,
    /// <summary>
    ///持たれる
    /// </summary>
    KEEP,
    /// <summary>
    ///死ぬ
    /// </summary>
    DEATH,
    /// <summary>
    ///ボスの最後
    /// </summary>
    BOSSFINAL
}
