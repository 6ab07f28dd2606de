#region カメラの動き系統状態
/// <summary>
/// カメラの状態
/// </summary>
public enum CameraState
{
    /// <summary>
    /// PLAY is 0, so an unset field reads as PLAY.
    /// </summary>
    PLAY,
    /// <summary>
    /// 止める
    /// </summary>
    STOP,
    /// <summary>
    /// ゴール
    /// </summary>
    GOAL,
    /// <summary>
    /// チュートリアル
    /// </summary>
    TUTORIAL,
    /// <summary>
    /// ２ステージ目
    /// </summary>
    STAGE2,
}
#endregion
