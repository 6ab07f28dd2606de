/// <summary>
/// GAMEBACK is 0, so an unset field reads as GAMEBACK.
/// </summary>
public enum MenuState
{
    /// <summary>
    /// ゲームに戻る
    /// </summary>
    GAMEBACK,
    /// <summary>
    /// タイトルに戻る
    /// </summary>
    TITLEBACK
}
