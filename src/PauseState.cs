/// <summary>
/// ON is 0, so an unset field reads as paused.
/// </summary>
public enum PauseState
{
    /// <summary>
    /// ポースON
    /// </summary>
    ON,
    /// <summary>
    /// ポースOFF
    /// </summary>
    OFF,
    NEXT
}
