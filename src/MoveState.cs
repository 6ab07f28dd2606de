/// <summary>
/// Nine members numbered 0 to 8, with End as 8. Unity stores enum fields as integers, so new
/// members belong at the end.
/// </summary>
public enum MoveState
{
    /// <summary>
    /// 通常の基本移動
    /// </summary>
    NormalMove,

    /// <summary>
	/// 近づかれたときの警戒
	/// </summary>
    Vigilance,

    /// <summary>
	/// 見えた時の驚き
	/// </summary>
	Notice,

    /// <summary>
	/// ふつーに追いかける時
	/// </summary>
	Chase,

    /// <summary>
	/// 恐怖の状態
	/// </summary>
	Afraid,

    /// <summary>
	/// 女の子を引き摺るプレイヤー側の向き変え中
	/// </summary>
	TurnForDrag,

    /// <summary>
	/// 女の子を引き摺る
	/// </summary>
	Drag,

    /// <summary>
    /// 見失い
    /// </summary>
    CantSee,

    /// <summary>
	/// 終了
	/// </summary>
	End
}
