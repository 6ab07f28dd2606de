#region ステージの番号
/// <summary>
/// STAGE1 is 0, not 1.
/// </summary>
enum StageNmuber
{
    STAGE1,//ステージ１
    STAGE2,//ステージ２
    STAGE3 //ステージ３
}
#endregion
