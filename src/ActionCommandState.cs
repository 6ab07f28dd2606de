/// <summary>
/// Wait is 0, so an unset field reads as Wait.
/// </summary>
public enum ActionCommandState
{
    /// <summary>
    /// 待機
    /// </summary>
    Wait,
    /// <summary>
    /// 前しか向かない
    /// </summary>
    Idle,
    /// <summary>
    /// 回転のみ
    /// </summary>
    Turn,
    /// <summary>
    /// 移動のみ
    /// </summary>
    Move,
    /// <summary>
    /// 視線のみ
    /// </summary>
    Look
}
