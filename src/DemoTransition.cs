/*
 * Fades a full-screen Image to opaque once the Player's TutorialDemo flag is true, then loads the
 * scene named in the inspector. Start caches the image's starting colour. Each Update raises only
 * alpha and rewrites the colour, so the tint stays fixed while the opacity grows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;



public class DemoTransition : MonoBehaviour {
    private float red, green, blue, alpha;
    public bool fadecheck;
    [Header("FadeInするスピード")]
    public float fadeinSpped = 0.05f;
    private bool fadeInEnd;
    public bool fadeStartEnd;

    [Header("遷移するステージ名を入力")]
    [SerializeField]
    private string stagename_;
    private Image image_;

    private EDTutorial m_EDTutorial;
    private Player m_Player;
    private Girl m_Girl;
    private TutorialCollider m_TutorialCollider;
    // Use this for initialization
    void Start () {
        image_ = this.GetComponent<Image>();

        m_EDTutorial = FindObjectOfType<EDTutorial>();
        m_Player = FindObjectOfType<Player>();
        m_Girl = FindObjectOfType<Girl>();
        m_TutorialCollider = FindObjectOfType<TutorialCollider>();

        // Only alpha changes after this, and SetAlpha rebuilds the colour from these cached
        // channels.
        red = this.image_.color.r;
        blue = this.image_.color.b;
        green = this.image_.color.g;
        alpha = this.image_.color.a;
    }
    private void Update()
    {
        FadeIn(stagename_);
    }

    /// <summary>
    /// フェードイン文のりとう
    /// 引数に遷移したいステージ名を入れるとその名前のシーンに遷移する。
    /// </summary>
    /// <param name="stagename"></param>
    private void FadeIn(string stagename)
    {

        if (m_Player.TutorialDemo == true)
        {
            // Alpha gains frame time divided by fadeinSpped, so fadeinSpped is about the seconds
            // from transparent to opaque: with 0.05 and a starting alpha of 0, the fade ends after
            // about 0.05 s.
            alpha += Time.deltaTime / fadeinSpped;
            SetAlpha();
            if (alpha >= 1)
            {
                // The scene named in the serialized stagename_ field, passed in by Update, loads
                // once alpha reaches 1.
                SceneManager.LoadScene(stagename);
            }

        }



    }
    private void SetAlpha()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
