/// <summary>
/// Values are explicit, so reordering the members keeps them.
/// </summary>
public enum CameraPause
{
    /// <summary>
    /// ポーズ中
    /// </summary>
    PAUSENOW   = 0,
    /// <summary>
    /// ポーズしてない
    /// </summary>
    NOPAUSE    = 1,
}
