/*
 * Once fadecheck is set, raises the image's alpha on each frame and loads the scene named in
 * stagename_ when the image is opaque.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialEndFade : MonoBehaviour
{
    private float red, green, blue, alpha;
    //フェードするスピード
    [Header("FadeInするスピード")]
    public float fadeinSpped = 0.05f;

    [Header("遷移するステージ名を入力")]
    [SerializeField]
    string stagename_;
    public bool fadecheck = false;
    bool fadeInEnd = false;
    public bool fadeStartEnd = false;

    Image image_;
    EDTutorial m_EDTutorial;
    void Start()
    {
        image_ = GetComponent<Image>();
        m_EDTutorial = FindObjectOfType<EDTutorial>();
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    void Update()
    {
        FadeIn(stagename_);
    }

    void FadeIn(string stagename)
    {
        //フェードインの準備ができたら
        if (fadecheck)
        {
            // fadeinSpped works as a duration: at the default 0.05, alpha climbs by 20 per second,
            // so starting from 0 the image is opaque after 0.05 s.
            alpha += Time.deltaTime / fadeinSpped;
            SetAlpha();
            if (alpha >= 1)
            {
                SceneManager.LoadScene(stagename);
            }
        }
    }
    //変更したAlpha値を適用
    void SetAlpha()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
