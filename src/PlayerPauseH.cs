/// <summary>
/// Values are explicit and match PlayerPause and CameraPause.
/// </summary>
public enum PlayerPauseH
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
