using UnityEngine;
using UnityEngine.UI;

/// <summary>ボタン長押しでシーン遷移</summary>
public class Skip : MonoBehaviour
{
    //シーンの種類
    [SerializeField]
    SceneType sceneType;
    //塗りつぶしの進行度
    float fillAmount;
    //一度しか実行できなくする
    bool onceFlag = true;
    //UI円
    [Header("長押しゲージ画像(Capture02使って)")]
    [SerializeField]
    Image skipCircle = null;

    // Start is called before the first frame update
    void Start()
    {
        // This overwrites the Inspector value. An object named SkipCircle with an Image must
        // exist.
        skipCircle = GameObject.Find("SkipCircle").GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // onceFlag limits ChangeScene to one call while the gauge stays full.
        if (fillAmount >= 1f && onceFlag)
        {
            print("Front");
            SceneMgr.GetInstance().ChangeScene(sceneType);
            onceFlag = false;
            print("Back");
        }

        // The check runs before hold, so the scene changes one frame after the gauge fills.
        hold();
    }

    /// <summary>"A"ボタンが長押しされているとき、進行度を進める</summary>
    void hold()
    {
        //"A"ボタンが押されたら
        if (Input.GetButton("ButtonA") || Input.GetKey(KeyCode.P))
        {
            // Fills in one second of holding. It is not clamped while held, so it can pass 1.
            fillAmount += 1f * Time.deltaTime;
        }
        else
        {
            //戻す
            fillAmount -= 1f * Time.deltaTime;
            // The clamp on release stops the gauge from going below zero.
            fillAmount = Mathf.Clamp01(fillAmount);
        }
        //進行度の設定
        skipCircle.fillAmount = fillAmount;
    }
}
