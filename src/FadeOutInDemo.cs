/*
 * After a delay, fades a UI Image down to transparent and then stops, without changing scene.
 * Update mirrors the timer into debugcounter and calls FadeOut each frame. FadeOut's fadecheck
 * latch ends the fade permanently once alpha reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeOutInDemo : MonoBehaviour
{
    [Header("どのくらいたったらFadeInを開始するか")]
    [SerializeField]
    private float fadecounter;

    [Header("Fadeする速さ")]
    [SerializeField]
    private float fadespeed;

    [Header("デバッグ用")]
    [SerializeField]
    private float debugcounter;

    /// <summary>
    /// Grows at a tenth of game time, so a fadecounter of 2 waits about 20 seconds.
    /// </summary>
    private float delta_time;

    private float red, blue, green, alpha;

    /// <summary>
    /// Set once alpha reaches 0 and never cleared, so the fade branch is skipped from then on.
    /// Alpha stays at or just below 0, while delta_time keeps growing.
    /// </summary>
    bool fadecheck;

    private Image image_;

    void Start()
    {
        //色を付けるためだけに使う
        image_ = GetComponent<Image>();

        //色取得
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    void Update()
    {
        debugcounter = delta_time;

        FadeOut(fadecounter);
    }

    void FadeOut(float fadeStart)
    {
        //デルタタイムの追加
        delta_time += 0.1f * Time.deltaTime;

        //デルタタイムがfadecounter(任意に調整してくだされ)秒になったら
        if (delta_time >= fadeStart && !fadecheck)
        {
            //だんだん薄くさせるための追加
            alpha -= Time.deltaTime / fadespeed;

            // Example: with fadespeed 1 and an opaque start, about one second of frames passes
            // here before fadecheck latches.
            SetColor();

            //薄くさせたら遷移
            if (alpha <= 0)
            {
                fadecheck = true;
            }
        }
    }

    //色を付ける
    void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
