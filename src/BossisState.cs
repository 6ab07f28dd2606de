#region ボスの画像遷移
/// <summary>
/// No access modifier, so the enum is internal; NODAMAGE is 0.
/// </summary>
enum BossisState
{
    /// <summary>
    /// ノーダメージ
    /// </summary>
    NODAMAGE,
    /// <summary>
    /// 壊れる途中
    /// </summary>
    DAMAGE1,
    /// <summary>
    /// 完全に折れた
    /// </summary>
    DAMAGE2
}
#endregion
