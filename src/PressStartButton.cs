/*
 * Fades in the press-start prompt image once TitleFeed reports its fade finished, then fades it
 * out after PushSound switches it to DESTROY. Update dispatches on m_ButtonState: IDLE raises
 * alpha, PLAY holds, and DESTROY lowers it. Public flags pass progress to the other title objects:
 * fadeInEnd lets PushSound accept the press, and moveIn tells TitleCamera to start moving.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ButtonState
{
    IDLE = 0,//停止状態
    PLAY,//遷移状態
    DESTROY,//完了状態
}

public class PressStartButton : MonoBehaviour
{
    private float red, blue, green, alpha;
    private float imagered, imageblue, imagegreen, imagealpha;

    private int lavel;
    private bool isFade;
    public bool fadeInEnd;
    public bool moveIn;
    public bool freamfead;

    [Header("アウトラインがFadeするスピード")]
    public float fadeSpeed = 0.1f;
    [Header("テキストがFadeするスピード")]
    public float textfadeSpeed = 0.1f;

    private Image image_;
    private TitleFeed titlefeed_;
    public ButtonState m_ButtonState;

    // Start is called before the first frame update
    void Start()
    {
        image_ = this.GetComponent<Image>();
        titlefeed_ = FindObjectOfType<TitleFeed>();

        imagered = this.image_.color.r;
        imageblue = this.image_.color.b;
        imagegreen = this.image_.color.g;
        imagealpha = this.image_.color.a;
        m_ButtonState = ButtonState.IDLE;
    }

    // Update is called once per frame
    void Update()
    {
        switch (m_ButtonState)
        {
            case ButtonState.IDLE:
                Idle();
                break;
            case ButtonState.PLAY:
                break;
            case ButtonState.DESTROY:
                Death();
                break;
            default:
                break;
        }
    }

    void Idle()
    {
        if (titlefeed_.isFadeEnd == true)
        {
            // Alpha rises by deltaTime/textfadeSpeed; with textfadeSpeed 0.1 and a start of 0, it
            // gains 10 per second and reaches 1 after 0.1 s.
            this.imagealpha += Time.deltaTime / textfadeSpeed;
            ImageSetColor();

            // Half visible is enough to accept the press, before the fade completes.
            if (imagealpha >= 0.5)
            {
                fadeInEnd = true;
            }

            if (imagealpha>= 1)
            {
                freamfead = true;
                m_ButtonState = ButtonState.PLAY;
            }
        }
    }

    void Death()
    {
        this.imagealpha -= Time.deltaTime / textfadeSpeed;
        ImageSetColor();

        // Alpha keeps falling past zero, so moveIn is set again on every later frame.
        if (imagealpha <= 0)
        {
           moveIn = true;
        }
    }


    void ImageSetColor()
    {
        this.image_.color = new Color(imagered, imagegreen, imageblue, imagealpha);
    }
}
