/// <summary>
/// NULL, -1, is the only member.
/// </summary>
public enum SoundNumbers
{
    /// <summary>
    /// 何も番号が割り当てられていない時(-1)
    /// </summary>
    NULL = -1//何もない時に使用のこと
}
