/// <summary>
/// NULL is -1 and DECISION is 0. The rest count up in order, so RUSH is 12. Inserting a member
/// shifts every later value.
/// </summary>
public enum SENumbers
{
    /// <summary>
    /// 何もない(-1)
    /// </summary>
    NULL = -1,
    /// <summary>
    /// 決定
    /// </summary>
    DECISION = 0,
    /// <summary>
    /// キャンセル
    /// </summary>
    CANCEL,
    /// <summary>
    /// カーソル
    /// </summary>
    CURSOR,
    /// <summary>
    /// タイトルに戻る
    /// </summary>
    TITLE_BUTTON,
    /// <summary>
    /// ステージに戻る
    /// </summary>
    STAGE_BUTTON,
    /// <summary>
    /// ポーズ画面に遷移
    /// </summary>
    PAUSE,
    /// <summary>
    /// 水鉄砲
    /// </summary>
    WATERBULLET,
    /// <summary>
    /// プレイヤー死亡
    /// </summary>
    PLAYERDEATH,
    /// <summary>
    /// 手を繋ぐ
    /// </summary>
    CONNECTHAND,
    /// <summary>
    /// 起き上がる
    /// </summary>
    START_UP,
    /// <summary>
    /// 敵発見
    /// </summary>
    DISCOVERY,
    /// <summary>
    /// 見失い
    /// </summary>
    LOST,
    /// <summary>
    /// 走る
    /// </summary>
    RUSH
}
