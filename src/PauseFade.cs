/*
 * Makes a UI Image pulse forever: alpha falls by fadeSpeed per frame until 0, then rises until 1,
 * with isFade choosing the direction. The step is not scaled by Time.deltaTime, so the pulse keeps
 * moving while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseFade : MonoBehaviour
{
    Image image_;

    float red, blue, green, alpha;

    /// <summary>
    /// A per-frame step. For example, 0.02 takes 50 frames to go from 1 to 0.
    /// </summary>
    [SerializeField, Header("フェードする速さ")]
    float fadeSpeed;

    bool isFade;

    private void Start()
    {
        image_ = GetComponent<Image>();

        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    private void Update()
    {
        // Both run every frame in this order. On the frame FadeIn sets isFade, FadeOut also runs,
        // so alpha rises one step right after reaching 0.
        FadeIn();
        FadeOut();
    }

    void FadeIn()
    {
        if (!isFade)
        {
            alpha -= fadeSpeed;

            SetColor();
            if (alpha <= 0)
            {
                isFade = true;
            }
        }
    }

    void FadeOut()
    {
        if (isFade)
        {
            alpha += fadeSpeed;

            SetColor();
            if (alpha >= 1)
            {
                isFade = false;
            }
        }
    }

    void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
