/// <summary>
/// None is 0, so an unset field reads as None.
/// </summary>
public enum FlashState
{
    /// <summary>
    /// 光ってない
    /// </summary>
    None,
    /// <summary>
    /// 光っている
    /// </summary>
    Flash
}
