/*
 * Fades a UI Image in and out by changing only its alpha over time. Callers set IsFadeIn or
 * IsFadeOut, and Update advances the alpha every frame while a flag is on. Each step clears its
 * own flag once alpha crosses 0 or 1, and IsFadingBetween reports that a fade is in progress.
 */
using UnityEngine;
using UnityEngine.UI;


public class FadeController : MonoBehaviour
{
    public bool IsFadeOut { get; set; }
    public bool IsFadeIn { get; set; }
    public bool IsFadingBetween { get;private set; }
    /// <summary>
    /// Takes effect on the next frame, since the speed is recomputed at every step.
    /// </summary>
    public float FadeTime { set { m_FadeTime = value; } }  //フェードにかかる時間を設定

    [SerializeField]
    [Header("フェードインにかかる秒数（小数で記入してください）")]
    private float m_FadeTime = 1.0f;         //フェードインにかかる時間
    private float m_FadeSpeed;              //フェードの速度
    private float m_red, m_green, m_blue, m_alfa;  //パネルの赤、緑、青、アルファ
    private Image m_fadeImage;          //フェードに使用するイメージコンポーネント

    //開始処理
    void Start()
    {
        IsFadeOut = false;
        IsFadeIn = false;
        IsFadingBetween = false;
        m_fadeImage = GetComponent<Image>();
        // Picks up the Image's scene color, so the first fade-in starts from whatever alpha the
        // Image was given.
        ImageReset();
        m_FadeSpeed = 0;
    }

    //更新処理
    void Update()
    {
        if (IsFadeIn)
        {
            FadeIn();
        }

        // If both flags are on, the two steps use the same deltaTime and cancel each other, so
        // neither fade finishes.
        if (IsFadeOut)
        {
            FadeOut();
        }
    }

    //フェードイン
    void FadeIn()
    {
        IsFadingBetween = true;

        // Alpha changes by deltaTime / FadeTime per frame, so with FadeTime 1 a full fade takes
        // about one second; the last step can overshoot past 0 or 1.
        m_FadeSpeed = Time.deltaTime / m_FadeTime;  //フェードのスピードを計算
        m_alfa -= m_FadeSpeed;                      //フェードによるアルファ値の計算
        SetAlpha();                                 //パネルに反映

        if (m_alfa <= 0)                            //アルファ値が0以下なら
        {
            IsFadeIn = false;               //フェードイン終了
            // The image is disabled after fading in so it no longer covers the screen; FadeOut
            // re-enables it first.
            m_fadeImage.enabled = false;    //画像を非アクティブに
            IsFadingBetween = false;
        }
    }

    //フェードアウト
    void FadeOut()
    {
        IsFadingBetween = true;

        m_fadeImage.enabled = true;                 //フェードを有効
        m_FadeSpeed = Time.deltaTime / m_FadeTime;  //フェードのスピードを計算
        m_alfa += m_FadeSpeed;                      //フェードによるアルファ値の計算
        SetAlpha();

        if (m_alfa >= 1)                            //アルファ値が1以上なら
        {
            IsFadeOut = false;              //フェードアウトを終了
            IsFadingBetween = false;
        }
    }

    //アルファのセット
    void SetAlpha()
    {
        m_fadeImage.color = new Color(m_red, m_green, m_blue, m_alfa);
    }

    //画像の再セット
    public void ImageReset()
    {
        // Copies the current Image color into the cached channels; it needs to run again whenever
        // that color is changed elsewhere.
        m_red = m_fadeImage.color.r;
        m_green = m_fadeImage.color.g;
        m_blue = m_fadeImage.color.b;
        m_alfa = m_fadeImage.color.a;
    }
}
