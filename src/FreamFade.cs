/*
 * Drives this Image's alpha through a three-state machine tied to PressStartButton. In IDLE it
 * waits for the button's freamfead flag. In PLAY it pulses alpha up to 1 and back to 0 repeatedly,
 * switching direction with fadecheak. When the button's state becomes DESTROY it moves to DEATH,
 * which keeps lowering alpha each frame. Fades use deltaTime, so their timing is independent of
 * frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreamFade : MonoBehaviour
{
    private float red, blue, green, alpha;
    [SerializeField, Header("Fadeする速さ")]
    private float fadespeed;
    /// <summary>
    /// False while alpha is rising, true while it is falling.
    /// </summary>
    private bool fadecheak;
    private FreamState m_FreamState;
    private Image image_;
    private PressStartButton m_PressStartButton;
    // Start is called before the first frame update
    void Start()
    {
        image_ = GetComponent<Image>();
        m_PressStartButton = FindObjectOfType<PressStartButton>();
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
        m_FreamState = FreamState.IDLE;
    }
    // Update is called once per frame
    void Update()
    {
        switch (m_FreamState)
        {
            case FreamState.IDLE:
                Idle();
                break;
            case FreamState.PLAY:
                // FadeIn runs first, so on the frame it flips fadecheak, FadeOut already starts
                // lowering alpha.
                FadeIn();
                FadeOut();
                if(m_PressStartButton.m_ButtonState == ButtonState.DESTROY)
                {
                    m_FreamState = FreamState.DEATH;
                }
                break;
            case FreamState.DEATH:
                Death();
                break;
        }
    }

    private void Idle()
    {
        if (m_PressStartButton.freamfead)
        {
            m_FreamState = FreamState.PLAY;
        }
    }

    private void FadeIn()
    {
        if (!fadecheak)
        {
            // With fadespeed 2, alpha goes from 0 to 1 in about 2 seconds.
            alpha += Time.deltaTime / fadespeed;
            SetColor();
            if (alpha >= 1f)
            {
                fadecheak = true;
            }
        }
    }
    private void FadeOut()
    {
        if (fadecheak)
        {
            alpha -= Time.deltaTime / fadespeed;
            SetColor();
            if (alpha <= 0f)
            {
                fadecheak = false;
            }
        }
    }

    private void Death()
    {
        alpha -= Time.deltaTime / fadespeed;
        SetColor();
    }

    private void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }

}
