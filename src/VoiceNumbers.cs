/// <summary>
/// NULL is -1 and TEST is 0.
/// </summary>
public enum VoiceNumbers
{
    /// <summary>
    /// 何も番号が割り当てられていない時(-1)
    /// </summary>
    NULL = -1,
    //テストサウンド
    TEST = 0
}
