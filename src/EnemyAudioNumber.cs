/// <summary>
/// Values run 0 to 4, with TakeSister as 4.
/// </summary>
public enum EnemyAudioNumber
{
    /// <summary>
    /// 発見
    /// </summary>
    Discovery = 0,
    /// <summary>
    /// 死んだ時
    /// </summary>
    EnemyDeath,
    /// <summary>
    /// 湧き出す
    /// </summary>
    Materialize,
    /// <summary>
    /// 蘇生
    /// </summary>
    Respawn,
    /// <summary>
    /// 女の子を運んでる時
    /// </summary>
    TakeSister
}
