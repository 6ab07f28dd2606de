using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 説明:Stage3_1の操作が完了した時に次のシーンに遷移するクラス
/// </summary>
public class StageChangerBetaSt02 : MonoBehaviour
{
    //プレイヤーゲームオブジェクト変数
    GameObject player;

    //ゴールオブジェクト変数
    GameObject goal;
    //ゴールフラグ変数
    bool isGoal;

    //確認用ゴールフラグ変数
    bool goalCheck;

    // Start is called before the first frame update
    void Start()
    {
        //プレイヤーオブジェクト検索
        player = GameObject.FindGameObjectWithTag("Player");

        //ゴールオブジェクト検索
        goal = GameObject.Find("Goal");
        //チェック用変数初期化処理
        goalCheck = false;
    }

    // Update is called once per frame
    void Update()
    {
        //ゴールフラグをプレイヤーがペアになったかで切り替え
        isGoal = goal.GetComponent<Goal>().IsGoal;
        // goalCheck makes this branch run once; without it the fade and a new scene load would
        // restart every frame while the goal stays reached.
        if (isGoal && goalCheck == false)
        {
            //フェードクラス取得
            FadeController fade = FindObjectOfType<FadeController>();
            //フェードアウト処理
            fade.IsFadeOut = true;
            //コルーチン開始
            StartCoroutine(LoadNextScene());
            //ゴールチェック変数切替処理
            goalCheck = true;
        }
    }

    /// <summary>
    /// 説明 : 次シーンをロードする
    /// <returns></returns>IEnumerator UniTy独自クラス
    /// </summary>
    IEnumerator LoadNextScene()
    {
        //シーン切り替え命令を出す　
        //非同期
        AsyncOperation async = SceneManager.LoadSceneAsync("BossStage");

        //シーンのロード状態が完了していない場合実行
        while (!async.isDone)
        {
            // The coroutine only waits for the load; the fade started above runs alongside it and
            // is not awaited.
            yield return null;
        }
    }
}
