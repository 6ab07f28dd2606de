/// <summary>
/// The same five-step sequence as a separate type; Start is zero.
/// </summary>
public enum StageStartState
{
    Start = 0,
    MaskIn,
    TextIn,
    MaskOut,
    End
}
