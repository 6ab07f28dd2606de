/// <summary>
/// Five ordered steps, Start through End, with Start explicitly zero.
/// </summary>
public enum NareStartState
{
    Start = 0,
    MaskIn,
    TextIn,
    MaskOut,
    End
}
