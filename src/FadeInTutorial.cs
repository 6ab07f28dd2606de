/*
 * Fades a UI Image in and then loads another scene. Start keeps the image's colour. Each frame,
 * once the stage-change collider reports isCheck, or in a scene with an "OP2Play" object the
 * tutorial player holds hands, alpha rises until it reaches 1 and the scene named in stagename
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeInTutorial : MonoBehaviour
{
    private float red, blue, green, alpha;

    [Header("Fadeする速さ")]
    [SerializeField]
    private float fadespeed = 1.0f;

    [Header("遷移するステージ名")]
    [SerializeField]
    private string stagename;

    private Image image_;

    private StageChangeCollider m_StageChangeCollider;
    private Player_Tutorial m_Player_Tutorial;

    // Start is called before the first frame update
    void Start()
    {
        image_ = GetComponent<Image>();
        m_StageChangeCollider = FindObjectOfType<StageChangeCollider>();
        if (GameObject.Find("Player_Tutorial") != null) { m_Player_Tutorial = FindObjectOfType<Player_Tutorial>(); }
        red = image_.color.r;
        blue = image_.color.b;
        green = image_.color.g;
        alpha = image_.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        // The OP2Play test comes first, so m_Player_Tutorial is read only in scenes that contain
        // that object.
        if (m_StageChangeCollider.isCheck) { FadeIn(); }
        else if ((GameObject.Find("OP2Play") != null) && (m_Player_Tutorial.ikActive)) { FadeIn(); }
    }

    void FadeIn()
    {

        // fadespeed is the length of a full fade in seconds: with 2, alpha gains half per second
        // and goes from 0 to 1 in about 2 s.
        alpha += Time.deltaTime / fadespeed;
        SetColor();

        if (alpha >= 1)
        {
            SceneManager.LoadScene(stagename);
        }

    }

    void SetColor()
    {
        image_.color = new Color(red, green, blue, alpha);
    }
}
