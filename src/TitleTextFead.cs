/*
 * Fades the title text image out after PushSound records the confirm press, keeping the image's
 * starting color channels.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleTextFead : MonoBehaviour
{
    [SerializeField]
    [Header("Fadeする速さ")]
    private float fadeSpeed;

    private float red, blue, green,alpha;

    private PushSound m_PushSound;
    private Image image_;

    // Start is called before the first frame update
    void Start()
    {
        this.image_ = this.GetComponent<Image>();
        this.m_PushSound = FindObjectOfType<PushSound>();
        this.red = this.image_.color.r;
        this.blue = this.image_.color.b;
        this.green = this.image_.color.g;
        this.alpha = this.image_.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        // pushCheck stays true once set, so the fade continues on every later frame.
        if (this.m_PushSound.pushCheck == true)
        {
            FadeOut();
        }
    }

    void FadeOut()
    {
        // A fixed step each frame, not scaled by time; with fadeSpeed 0.05, alpha goes from 1 to 0
        // in 20 frames.
        this.alpha -= this.fadeSpeed;
        SetColor();
    }

    void SetColor()
    {
        this.image_.color = new Color(this.red, this.green, this.blue, this.alpha);
    }
}
