/// <summary>
/// Values are explicit and match PlayerPauseH and CameraPause.
/// </summary>
public enum PlayerPause
{
    /// <summary>
	/// ポーズ中1
	/// </summary>
	PAUSENOW = 0,
    /// <summary>
    /// ポーズしてない
    /// </summary>
    NOPAUSE = 1,
}
