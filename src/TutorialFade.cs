/*
 * Fades a UI Image's alpha in response to tutorial flags. Once TutorialManager raises isFadeStart,
 * the image darkens to opaque and sets posChange and fadeoutCheck, then clears back to transparent
 * once. When the TutotialFlower has been hit, it darkens again and loads sceneName at full
 * opacity. Start must run before Update, because it caches the Image, its color and the three
 * scene objects.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class TutorialFade : MonoBehaviour
{
    private Image image_;
    bool fadeInCheck;
    public bool fadeoutCheck;
    public string sceneName;
    public bool posChange;

    /// <summary>
    /// These channels are copied from the Image in Start. Only alpha changes afterwards, so the
    /// tint stays fixed.
    /// </summary>
    private float red, green, blue, alpha;
    [Header("Fadeする速さ")]
    [SerializeField] private float fadeSpeed;

    TutorialManager m_TutorialManager;
    TutotialFlower m_TutotialFlower;
    PlayerCamera m_PlayerCamera;

    void Start()
    {
        image_ = this.GetComponent<Image>();

        red = image_.color.r;
        green = image_.color.g;
        blue = image_.color.b;
        alpha = image_.color.a;
        m_TutorialManager = FindObjectOfType<TutorialManager>();
        m_TutotialFlower = FindObjectOfType<TutotialFlower>();
        m_PlayerCamera = FindObjectOfType<PlayerCamera>();
    }

    void Update()
    {
        if (m_TutorialManager.isFadeStart && !fadeoutCheck)
        {
            FadeOut();
        }
        FadeIn();
        if (m_TutotialFlower.isHit)
        {
            SceneFadeOut();
        }
    }

    void FadeIn()
    {
        if (fadeoutCheck && !fadeInCheck)
        {
            alpha -= Time.deltaTime / fadeSpeed;
            SetColor();

            if (alpha <= 0f)
            {
                fadeInCheck = true;
            }

        }
    }

    void FadeOut()
    {

        // With fadeSpeed 2 and a 0.02 s frame, alpha rises 0.01 per frame and reaches 1 after
        // about 100 frames.
        alpha += Time.deltaTime / fadeSpeed;
        SetColor();
        if (alpha >= 1f)
        {
            posChange = true;
            fadeoutCheck = true;
        }
    }

    void SceneFadeOut()
    {

        // fadeSpeed is the seconds for a full fade, as in FadeIn and FadeOut.
        alpha += Time.deltaTime / fadeSpeed;
        SetColor();
        if (alpha >= 1f)
        {
            Load_Scene(sceneName);
        }
    }
    void Load_Scene(string name)
    {
        SceneManager.LoadScene(name);
    }

    void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }

}
