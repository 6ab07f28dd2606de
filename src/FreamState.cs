#region フレームの状態
/// <summary>
/// No access modifier, so the enum is internal; IDLE is 0.
/// </summary>
enum FreamState
{
    IDLE,//停止
    PLAY,//移動
    DEATH//格納
}
#endregion
