/// <summary>
/// Normal is 0, so an unset field reads as Normal.
/// </summary>
public enum Demo_3_2State
{
    /// <summary>
    /// 通常
    /// </summary>
    Normal,
    /// <summary>
    /// 倒れる
    /// </summary>
    Down,
    /// <summary>
    /// 空みるプレイヤー見る
    /// </summary>
    LookRain,
    /// <summary>
    /// 空みる光見る
    /// </summary>
    LookLight
}
