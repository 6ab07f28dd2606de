/*
 * Fades this Image while the title camera's isbooltitle flag is set: alpha rises by moveSpeed each
 * frame, and once a timer reaches 0.5 it also falls by fadeoutspeed in the same frame, so the net
 * change becomes moveSpeed minus fadeoutspeed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChildBookTitle : MonoBehaviour
{
    private float red, blue, green, alpha;
    [SerializeField, Header("Fadeする速さ")]
    private float moveSpeed;
    [SerializeField]
    private float fadeoutspeed;
    [SerializeField]
    private float counterspeed;
    public float counter;
    private Image image_;
    private TitleCamera m_TitleCamera;
    // Start is called before the first frame update
    void Start()
    {
        m_TitleCamera = FindObjectOfType<TitleCamera>();
        image_ = GetComponent<Image>();
        // Only alpha changes afterwards, and SetColor reuses these cached channels, so the tint
        // stays the same.
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        FadeIn();
        FadeOut();
    }

    private void FadeIn()
    {
        if (m_TitleCamera.isbooltitle)
        {
            alpha += moveSpeed;
            SetColor();
        }
    }

    private void FadeOut()
    {
        if (m_TitleCamera.isbooltitle)
        {
            counter += counterspeed * Time.deltaTime;

            // With counterspeed 1 this takes half a second; the alpha steps are per frame and not
            // scaled by deltaTime.
            if (counter >= 0.5f)
            {
                alpha -= fadeoutspeed;
                SetColor();
            }
        }
    }
    private void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
