/*
 * Drives the fade to black and the scene change after the Girl's SceneTradision flag turns true.
 * While that flag is true, each Update starts one of two coroutines, chosen by
 * TutorialCollider.isHit: Reload ends in the inspector scene and Respowron in the "Tutorial"
 * scene. Both wait 2.5 seconds and then need ButtonB to latch their flag. After that they raise
 * the Image's alpha and load the scene once alpha reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class GirlDeathFade : MonoBehaviour
{
    private float red, green, blue, alpha;
    [Header("遷移するステージ名を入力する")]
    public string stagename;

    [Header("FadeInするスピード")]
    public float fadeinSpped = 1f;
    [Header("FadeOutするスピード")]
    public float fadeoutSpped = 1f;

    private bool isReload;
    private bool isTuto;

    private Image image_;
    private Girl m_Girl;
    private TutorialCollider m_TutorialCollider;

    void Start()
    {
        m_Girl = FindObjectOfType<Girl>();
        m_TutorialCollider = FindObjectOfType<TutorialCollider>();
        image_ = this.GetComponent<Image>();
        red = this.image_.color.r;
        blue = this.image_.color.b;
        green = this.image_.color.g;
        alpha = this.image_.color.a;
    }

    void Update()
    {
        FadetoOut();
    }
    private void FadetoOut()
    {
        // isHit chooses the destination: true loads stagename, and false goes back to the Tutorial
        // scene.
        if (m_Girl.SceneTradision == true && m_TutorialCollider.isHit == true)
        {
            StartCoroutine("Reload");
        }
        else if (m_Girl.SceneTradision == true && m_TutorialCollider.isHit == false)
        {
            StartCoroutine("Respowron");
        }
    }

    void LoadScene()
    {
        SceneManager.LoadScene(stagename);
    }
    private void SetAlpha()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
    IEnumerator Reload()
    {

        yield return new WaitForSeconds(2.5f);

        // GetButtonDown is true only on the frame the button goes down, so the press counts only
        // if it lands on the frame this check runs; after that the flag keeps it.
        if (Input.GetButtonDown("ButtonB"))
        {
            isReload = true;
        }
        if (isReload == true)
        {
            // alpha is a shared field, so every coroutine running at once adds to the same value.
            alpha += Time.deltaTime / fadeoutSpped;
            SetAlpha();
            if (alpha >= 1)
            {
                LoadScene();
            }

        }
    }
    IEnumerator Respowron()
    {

        yield return new WaitForSeconds(2.5f);

        if (Input.GetButtonDown("ButtonB"))
        {
            isTuto = true;
        }
        if (isTuto == true)
        {
            // This path uses fadeinSpped rather than fadeoutSpped, so the two destinations can be
            // timed apart.
            alpha += Time.deltaTime / fadeinSpped;
            SetAlpha();
            if (alpha >= 1)
            {
                SceneManager.LoadScene("Tutorial");
            }

        }
    }
}
