/*
 * Drives a UI Image's alpha through a state chosen by the public type field: held at zero, faded
 * in or out at fadeSpeed per second, held, or faded out and then destroyed. Update first clamps
 * alpha into 0–1, then runs the current state's step. When isFlashing is set, a coroutine started
 * in Start also toggles the RGB between white and grey every 0.1 s without touching alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonPush : MonoBehaviour
{
    public enum State
    {
        AlphaZero,
        FadeIn,
        Stay,
        FadeOut,
        Dead
    };

    [SerializeField] private Image button;

    private Color buttonColor;

    private float buttonAlpha;

    [SerializeField] private float fadeSpeed;

    private Color colorAlpha;

    [Header("点滅しますか？")]
    public bool isFlashing;
    bool once;

    public State type = State.FadeIn;

    // Start is called before the first frame update
    void Start()
    {
        // Only the alpha component is non-zero, so adding or subtracting this scaled colour
        // changes transparency alone. With fadeSpeed 2 a full fade takes 0.5 s.
        colorAlpha = new Color(0, 0, 0, 1);

        if(isFlashing)
        {
            StartCoroutine(Flashing());
        }
    }

    // Update is called once per frame
    void Update()
    {
        //透明度の取得
        buttonAlpha = button.color.a;

        //透明度の制限処理
        buttonAlpha = Mathf.Clamp(buttonAlpha, 0, 1);

        //透明度のセット
        button.color = new Color(button.color.r, button.color.g, button.color.b, buttonAlpha);

        // The clamp runs before this step, so a fade can leave alpha slightly outside 0–1 until
        // the next frame pulls it back.
        switch (type)
        {
            //透明度0
            case State.AlphaZero:
                AlphaZero();
                break;
            case State.FadeIn:
                //フェードイン処理を行う
                FadeIn();
                break;
            case State.Stay:
                break;
            //フェードアウト処理を行う
            case State.FadeOut:
                FadeOut();
                break;
            //消す
            case State.Dead:
                Dead();
                break;
        }
    }

    /// <summary>
    /// ボタンUIの透明度を0にセットする
    ///　(UIは対象の.colorヘアクセスすることでRGBあとUIの透明度を操作できる
    /// その値をセットする)
    /// </summary>
    void AlphaZero()
    {
        //ボタンUIの透明度を０にセットする
        button.color = new Color(button.color.r, button.color.g, button.color.b, 0);
    }

    /// <summary>
    /// フェードイン処理を行う
    /// フェードのスピードを調節できる
    /// </summary>
    void FadeIn()
    {
        //透明度を少しずつ上げる
        button.color = button.color + colorAlpha * fadeSpeed * Time.deltaTime;
    }

    /// <summary>
    /// フェードアウト処理を行う
    /// フェードのスピードを調節できる
    /// </summary>
    void FadeOut()
    {
        //透明度を少しずつ下げる
        button.color = button.color - colorAlpha * fadeSpeed * Time.deltaTime;
    }

    /// <summary>
    /// 消す
    /// </summary>
    void Dead()
    {
        //透明度を少しずつ下げる
        button.color = button.color - colorAlpha * fadeSpeed * Time.deltaTime;
        // Dead subtracts after that frame's clamp, so alpha can reach zero or below here and the
        // object is destroyed in the same frame.
        if(button.color.a <= 0.0f)
        {
            //ボタンオブジェクトを消す処理
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// 点滅する
    /// </summary>
    IEnumerator Flashing()
    {
        while(true)
        {
            //色の切り替え
            FlashingColorChange();
            //一定時間待つ
            yield return new WaitForSeconds(0.1f);
        }
    }
 
    //色の切り替え
    void FlashingColorChange()
    {
        // The exact comparison holds because this method only ever writes 1 or 0.5 to red. Any
        // other starting red turns white on the first toggle.
        if (button.color.r == 1)
        {
            button.color = new Color(0.5f, 0.5f, 0.5f, button.color.a);
        }
        else
        {
            button.color = new Color(1, 1, 1, button.color.a);
        }
    }
}
