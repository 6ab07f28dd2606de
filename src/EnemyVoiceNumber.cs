/// <summary>
/// Walk01 to Walk03 are 4, 5 and 6.
/// </summary>
public enum EnemyVoiceNumber
{
    /// <summary>
    /// 怯え声
    /// </summary>
    Afraid = 0,
    /// <summary>
    /// 発見声
    /// </summary>
    Discovery,
    /// <summary>
    /// 死亡声１
    /// </summary>
    Death01,
    /// <summary>
    /// 死亡声２
    /// </summary>
    Death02,
    /// <summary>
    /// 待機声１
    /// </summary>
    Walk01,
    /// <summary>
    /// 待機声２
    /// </summary>
    Walk02,
    /// <summary>
    /// 待機声３
    /// </summary>
    Walk03,
}
