using UnityEngine;
/// <summary>
/// BetaStage_02のナレーションを保持しており、プレイヤーのStageナレーションに使われるクラス
/// ナレーションのbool変数はここに持たせておく
/// この変数が他のシーンから影響を受けた場合、毎回初期化されるので永続化させる
/// Nullになってしまい、影響を受けてた処理が正常にできなくなる事象が多発したため、永続化し対応
/// </summary>
public class Stage3_Nar : MonoBehaviour
{
    /// <summary>
    /// 永続化プロパティ
    /// </summary>
    public bool narration { get; set; }

    /// <summary>
    /// 永続化用処理
    /// </summary>
    private void Awake()
    {
        //データ永続化
        DontDestroyOnLoad(this.gameObject);

        //インスタンスが重複した場合削除処理をかける
        if (FindObjectsOfType<Stage3_Nar>().Length > 1)
        {
            // Awake runs before the new copy could tell itself apart, so the count includes this
            // one; every later copy (e.g. on reloading the scene) destroys itself and the first
            // survives.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Start()
    {
        // Start runs only once for the surviving object, so narration is set true once and is not
        // reset by later scene loads.
        narration = true;
    }

    private void Update()
    {
    }
}
