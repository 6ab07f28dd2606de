/*
 * After a delay, raises a UI Image's alpha every frame and loads the named scene once the image is
 * fully opaque. Start copies the Image's color, and Update mirrors the timer into debugcounter
 * before calling FadeIn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeInDemo : MonoBehaviour
{
    [Header("どのくらいたったらFadeInを開始するか")]
    [SerializeField]
    private float fadecounter;

    [Header("Fadeする速さ")]
    [SerializeField]
    private float fadespeed;

    [Header("遷移するステージ名")]
    [SerializeField]
    private string stagename;

    [Header("デバッグ用")]
    [SerializeField]
    private float debugcounter;

    /// <summary>
    /// Grows at a tenth of game time, so a fadecounter of 1 waits about 10 seconds.
    /// </summary>
    private float delta_time;

    private float red, blue, green, alpha;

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
        // Overwritten every frame so the inspector shows the running timer.
        debugcounter = delta_time;

        FadeIn(fadecounter);
    }

    /// <summary>
    /// Alpha rises only after delta_time reaches fadeStart. For example, with fadespeed 2 and a
    /// transparent start, alpha reaches 1 and the scene loads about 2 seconds after the delay ends.
    /// </summary>
    void FadeIn(float fadeStart)
    {
        //デルタタイムの追加
        delta_time += 0.1f * Time.deltaTime;

        //デルタタイムがfadecounter(任意に調整してくだされ)秒になったら
        if(delta_time >= fadeStart)
        {
            //だんだん濃くさせるための追加
            alpha += Time.deltaTime / fadespeed;

            SetColor();

            //濃くさせたら遷移
            if(alpha >= 1)
            {
                SceneManager.LoadScene(stagename);
            }
        }
    }

    //色を付ける
    void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
