/// <summary>
/// NULL is -1 and the rest count up from TITLE 0 in listed order, so GAMEOVER is 6.
/// </summary>
public enum BGMNumbers
{
    /// <summary>
    /// 何もない(-1)
    /// </summary>
    NULL = -1,
    /// <summary>
    /// タイトル
    /// </summary>
    TITLE = 0,
    /// <summary>
    /// ステージセレクト
    /// </summary>
    STAGE_SELECT,
    /// <summary>
    /// 草原
    /// </summary>
    STAGE1,
    /// <summary>
    /// 水
    /// </summary>
    STAGE2,
    /// <summary>
    /// 砂漠
    /// </summary>
    STAGE3,
    /// <summary>
    /// ステージクリア
    /// </summary>
    STAGECLEAR,
    /// <summary>
    /// ゲームオーバー
    /// </summary>
    GAMEOVER
}
