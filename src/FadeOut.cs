/*
 * Fades a UI Image to opaque once StageManager reports the player at the goal, then loads the
 * scene named in stagename. When the scene SceneMgr names is "Stage3", the object holding
 * Stage3_Nar is destroyed just before the load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeOut : MonoBehaviour
{
    private float red, green, blue, alpha;

    [Header("FadeInするスピード")]
    public float fadeinSpped = 1.0f;
    [Header("FadeOutするスピード")]
    public float fadeoutSpped = 1.0f;
    [Header("遷移するステージ名を入力する")]
    public string stagename;

    private Image image_;
    StageManager m_StageManager;

    // Start is called before the first frame update
    void Start()
    {
        m_StageManager = FindObjectOfType<StageManager>();
        image_ = GetComponent<Image>();
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        FadetoOut();
    }

    void FadetoOut()
    {
        if (m_StageManager.Player_isGoal)
        {
            // A fadeoutSpped of 1 takes alpha from 0 to 1 in about one second, and a larger value
            // slows the fade; scenes load only after alpha reaches 1.
            alpha += Time.deltaTime / fadeoutSpped;
            SetAlpha();
            if (alpha >= 1)
            {
                LoadScene();
            }
        }
    }

    void LoadScene()
    {
        if (SceneMgr.GetInstance().GetSceneName() == "Stage3")
        {
            Destroy(FindObjectOfType<Stage3_Nar>().gameObject);
        }
        SceneManager.LoadScene(stagename);
    }

    void SetAlpha()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
