public enum PlayerState
{
    /// <summary>
    /// 待機
    /// </summary>
    IDLE = 0,
    /// <summary>
    ///プレイ中
    /// </summary>
    PLAY,
    /// <summary>
    /// しんだ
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
    /// うつ
    /// </summary>
    DOWN,
    /// <summary>
    /// 女の子が補助
    /// </summary>
    GIRLHELP,
    /// <summary>
    /// This is 7. PlayerStateH has the same members 0 to 6 but not this one.
    /// </summary>
    BOSSFAINAL
}
