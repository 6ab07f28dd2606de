/// <summary>
/// Values match PlayerMoveState name for name; NR_GIRLHELP is 5.
/// </summary>
public enum PlayerMoveStateH
{
    /// <summary>
    /// 基本待機
    /// </summary>
    IDLE,

    /// <summary>
    /// 移動状態
    /// </summary>
    MOVE,

    /// <summary>
    /// プレイヤーがダウン(発動:プレイヤーの特定色以外の水生物)
    /// </summary>
    DOWN,

    /// <summary>
    /// 死亡時
    /// </summary>
    DEATH,

    /// <summary>
    /// どんなアクションもできない時(発動:格納されている時)
    /// </summary>
    WATER_NOMOVE,

    /// <summary>
    /// ナレーション中不動カギ
    /// </summary>
    NR_GIRLHELP,
}
