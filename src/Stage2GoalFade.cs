/*
 * Drives a full-screen image through three alpha phases. When fadecheck is set it turns opaque,
 * then clears back to transparent, then turns opaque again once the stage-two enemy counter sets
 * countercheck, and finally raises fadeOutCheck. The end flag of each phase enables the next, and
 * only alpha changes, so the image keeps its starting color.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage2GoalFade : MonoBehaviour
{
    private float red, green, blue, alpha;
    //フェードするスピード
    [Header("FadeInするスピード")]
    public float fadeinSpped =0.1f;

    [Header("FadeOutするスピード")]
    public float fadeoutSpped =0.1f;
    public bool fadecheck = false;
    public bool fadeOutCheck = false;
    bool fadeInEnd = false;
    public bool fadeStartEnd = false;

    Image image_;
    Stage2_EnemyDeadCounter m_Stage2EnemyDeadCounter;
    void Start()
    {
        image_ = GetComponent<Image>();
        m_Stage2EnemyDeadCounter = FindObjectOfType<Stage2_EnemyDeadCounter>();
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    void Update()
    {
        //画面フェードアウト開始
        if (fadecheck)
        {
            FadeStartOut();
        }

        //画面オープンフェードイン
        if (fadeStartEnd)
        {
            FadeIn();
        }

        //画面フェードアウト
        if (fadeInEnd)
        {
            FadeOut();
        }
    }

    void FadeStartOut()
    {
        if (!fadeStartEnd)
        {
            // Dividing deltaTime by the speed field turns it into a duration: at 0.1, alpha goes
            // from 0 to 1 in 0.1 s.
            alpha += Time.deltaTime / fadeoutSpped;
            SetAlpha();
            //フェードアウトが終了したら
            if (alpha >= 1)
            {
                fadeStartEnd = true;
            }
        }
    }

    void FadeIn()
    {
        if (fadeStartEnd && !fadeInEnd)
        {
            alpha -= Time.deltaTime / fadeinSpped;
            SetAlpha();
            //フェードインが終了したら
            if (alpha <= 0)
            {
                fadeInEnd = true;
            }
        }
    }

    void FadeOut()
    {
        // The last phase waits for countercheck, so the screen can stay clear for any length of
        // time after the opening fade.
        if (m_Stage2EnemyDeadCounter.countercheck)
        {
            alpha += Time.deltaTime / fadeoutSpped;
            SetAlpha();
            //フェードアウトが終了したら
            if (alpha >= 1)
            {
                fadeOutCheck = true;
            }
        }
    }
    //変更したAlpha値を適用
    void SetAlpha()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
