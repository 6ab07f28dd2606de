/// <summary>
/// Normal is 0, so an unset field reads as Normal.
/// </summary>
public enum RenderBillBoardType
{
    /// <summary>
    /// 通常ビルボード
    /// </summary>
    Normal,

    /// <summary>
    /// 水平ビルボード
    /// </summary>
    Horizontal,

    /// <summary>
    /// 垂直ビルボード
    /// </summary>
    Vertical,
}
