/// <summary>
/// Values 0 to 6 match PlayerState; it has no value 7.
/// </summary>
public enum PlayerStateH
{
    /// <summary>
    ///待機
    /// </summary>
    IDLE = 0,
    /// <summary>
    ///プレイ中
    /// </summary>
    PLAY,
    /// <summary>
    ///しんだ
    /// </summary>
    DEAD,
    /// <summary>
    ///水中中
    /// </summary>
    WATER,
    /// <summary>
    ///ダメージ
    /// </summary>
    PUSH,
    /// <summary>
    ///うつ
    /// </summary>
    DOWN,
    /// <summary>
    ///女の子が補助
    /// </summary>
    GIRLHELP
}
