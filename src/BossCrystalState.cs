/// <summary>
/// Values run 0 to 3, with BothLegBreak as 3.
/// </summary>
public enum BossCrystalState
{
    /// <summary>
    /// 足折れてない
    /// </summary>
    NotBroken,
    /// <summary>
    /// 左足折れる
    /// </summary>
    LeftLegBreak,
    /// <summary>
    /// 右足折れる
    /// </summary>
    RightLegBreak,
    /// <summary>
    /// 両足折れる
    /// </summary>
    BothLegBreak
}
