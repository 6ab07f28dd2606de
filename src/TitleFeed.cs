/*
 * Full-screen title fade image: it fades out from its starting alpha, signals isFadeEnd for
 * PressStartButton, then fades back in after TitleCamera sets isbookfadeout and loads the scene
 * named by stagename. Update runs the first fade before the second, and the second requires
 * fadeInEnd, so it cannot start early.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleFeed : MonoBehaviour
{
    private float red, green, blue, alpha;

    [Header("遷移するステージ名を入力する")]
    public string stagename;
    [Header("FadeInするスピード")]
    public float fadeinSpped = 0.1f;
    [Header("FadeOutするスピード")]
    public float fadeoutSpped = 0.1f;

    public bool isFadeEnd;
    bool fadeInEnd;

    GameObject pressStartButton;
    Image image_;
    TitleCamera m_TitleCamera;

    // Start is called before the first frame update
    void Start()
    {
        this.image_ = this.GetComponent<Image>();
        this.pressStartButton = GameObject.Find("PressStartButton");
        this.m_TitleCamera = FindObjectOfType<TitleCamera>();

        this.red = this.image_.color.r;
        this.blue = this.image_.color.b;
        this.green = this.image_.color.g;
        this.alpha = this.image_.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        this.StartFadeIn();
        FadeOut();
    }

    void StartFadeIn()
    {
        if (fadeInEnd == false)
        {
            // Alpha falls by deltaTime/fadeinSpped; from 1 with fadeinSpped 0.1 it reaches 0 after
            // 0.1 s.
            this.alpha -= Time.deltaTime / fadeinSpped;
            SetAlpha();

            if (this.alpha <= 0)
            {
                fadeInEnd = true;
                this.isFadeEnd = true;
            }
        }
    }

    void FadeOut()
    {
        if (fadeInEnd == true && m_TitleCamera.isbookfadeout == true)
        {
            this.alpha += Time.deltaTime / fadeoutSpped;
            SetAlpha();

            if(this.alpha >= 1)
            {
                // Loading is by scene name, so stagename must match a scene in the build settings.
                LoadScene();
            }
        }
    }

    void LoadScene()
    {
        SceneManager.LoadScene(this.stagename);
    }

    void SetAlpha()
    {
        this.image_.color = new Color(this.red, this.green, this.blue, this.alpha);
    }
}
