/// <summary>
/// Values 0 to 2 match the same names in GirlState.
/// </summary>
public enum GirlStateH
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
    DEATH
}
