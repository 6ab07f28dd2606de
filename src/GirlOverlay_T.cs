/*
 * Keeps a UI Image pinned over a world target and fades it in and out. The fade follows the
 * player's hand and IK flags, the EnemyManager's dragging flag and, where present, a
 * DirectionCamera. Update runs LastFade, which picks one fade mode from the cameras that exist in
 * the scene. LateUpdate then hides the image when the target is behind the camera and moves it to
 * the target's screen position. All modes share alpha and isOverlay and write the colour through
 * SetColor, using the tint cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GirlOverlay_T : MonoBehaviour {
    // Use this for initialization
    private bool isOverlay;
    /// <summary>
    /// These are the channels of the Image's starting colour; only alpha changes afterwards.
    /// </summary>
    private float red, green, blue, alpha;
    //FadeInするときの速度
    public float fadeSpeed;
    //振り落とされたとき、シスターに隠れた時のスビード。
    public float noactivespeed;
    public Transform m_target;
    public Vector3 m_ofsset;
    private RectTransform m_RectTransform;
    private Image m_Image;
    private PlayerTutorialH m_Player;
    private EnemyManager m_EnemyManager;

    private DirectionCamera m_DirectionCamera;
    private PlayerCamera m_PlayerCamera;

    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        m_Image = GetComponent<Image>();
        m_Player = FindObjectOfType<PlayerTutorialH>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        red = this.m_Image.color.r;
        green = this.m_Image.color.g;
        blue = this.m_Image.color.b;
        alpha = this.m_Image.color.a;
        m_DirectionCamera = FindObjectOfType<DirectionCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        LastFade();
    }
    private void LateUpdate()
    {
        // The visibility test runs only while an object named PlayerCamera exists; otherwise the
        // image keeps whatever enabled state it had.
        if (GameObject.Find("PlayerCamera") != null)
        {
            // カメラと対象との距離が０以下なら消す
            if (Camera.main.transform.InverseTransformPoint(m_target.position).z <= 0f)
            {
                // A z of zero or less in camera space means the target is level with or behind the
                // camera, where a screen position is not usable, so returning also skips the move
                // below.
                m_Image.enabled = false;
                return;
            }
            m_Image.enabled = true;
        }


        // 対象の座標をワールドから画面に変換する
        if (m_Player.ikActive == false)
        {
            // The image follows the target plus m_ofsset only while ikActive is false; while it is
            // true, the image stays where it was last placed.
            m_RectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, m_target.position + m_ofsset);
        }
    }
    private void FadeIn()
    {
        //真上に来た時
        if (m_Player.handChack == false && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false)
        {
            // isOverlay gates this fall: once alpha reaches 0 it latches true and stops this
            // branch from lowering alpha further, until FadeOut raises alpha back to 1 and clears
            // it.
            if (isOverlay == false)
            {
                alpha -= fadeSpeed;

            }

            SetColor();
            if (alpha <= 0f)
            {
                isOverlay = true;
            }
        }
        else if (m_Player.handChack == true && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false)
        {//手をはなして離した時
            // SetColor runs before the change here, so the image shows the alpha from the previous
            // frame.
            SetColor();
            if (alpha >= 1f)
            {
                alpha = alpha;

            }
            else
            {
                alpha += fadeSpeed;
            }


        }
        //もしプレイヤーがシスターにあたっているか、シスターを引きづっている時
        else if (m_Player.ikActive == true || m_EnemyManager.DraggingGirl == true)
        {
            SetColor();
            if (alpha <= 0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= noactivespeed;
            }
        }

    }

    private void FadeOut()
    {
        if (m_Player.handChack == true && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false)
        {
            if (isOverlay == true)
            {
                alpha += fadeSpeed;
            }
            SetColor();
            if (alpha >= 1f)
            {
                isOverlay = false;
            }

        }
        else if (m_Player.handChack == false && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false)
        {
            SetColor();
            if (alpha <= 0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= fadeSpeed;
            }


        }
    }

    /// <summary>
    /// This follows the same rules as FadeIn, with IsDirectionBetween as an extra condition. While
    /// the DirectionCamera reports it is mid-direction, the image fades out at noactivespeed, as in
    /// the IK case.
    /// </summary>
    private void BossFadeIn()
    {
        //真上に来た時
        if (m_Player.handChack == false && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false && m_DirectionCamera.IsDirectionBetween == false)
        {
            if (isOverlay == false)
            {
                alpha -= fadeSpeed;

            }

            SetColor();
            if (alpha <= 0f)
            {
                isOverlay = true;
            }
        }
        else if (m_Player.handChack == true && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false && m_DirectionCamera.IsDirectionBetween == false)
        {//手をはなして離した時
            SetColor();
            if (alpha >= 1f)
            {
                alpha = alpha;

            }
            else
            {
                alpha += fadeSpeed;
            }


        }
        //もしプレイヤーがシスターにあたっているか、シスターを引きづっている時
        else if (m_Player.ikActive == true || m_EnemyManager.DraggingGirl == true || m_DirectionCamera.IsDirectionBetween == true)
        {
            SetColor();
            if (alpha <= 0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= noactivespeed;
            }
        }
    }
    /// <summary>
    /// This mirrors FadeOut, but only acts while IsDirectionBetween is false.
    /// </summary>
    private void BossFadeOut()
    {
        if (m_Player.handChack == true && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false && m_DirectionCamera.IsDirectionBetween == false)
        {
            if (isOverlay == true)
            {
                alpha += fadeSpeed;
            }
            SetColor();
            if (alpha >= 1f)
            {
                isOverlay = false;
            }

        }
        else if (m_Player.handChack == false && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false && m_DirectionCamera.IsDirectionBetween == false)
        {
            SetColor();
            if (alpha <= 0f)
            {
                alpha = alpha;
            }
            else
            {
                alpha -= fadeSpeed;
            }


        }
    }
    /// <summary>
    /// Used when no PlayerCamera exists, this lowers alpha by noactivespeed each frame until it is
    /// no longer above 0, and never raises it.
    /// </summary>
    private void Stage2GoalFade()
    {
        SetColor();
        if (alpha <= 0f)
        {
            alpha = alpha;
        }
        else
        {
            alpha -= noactivespeed;
        }
    }
    private void LastFade()
    {
        // The order of checks sets the mode: a DirectionCamera comes before everything else, then
        // a missing PlayerCamera, and otherwise the normal FadeIn and FadeOut pair runs.
        if (GameObject.Find("DirectionCamera") != null)
        {
            // It may have been inactive when Start looked for it.
            m_DirectionCamera = GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>();
            BossFadeIn();
            BossFadeOut();
        }
        else if (GameObject.Find("PlayerCamera") == null)
        {
            Stage2GoalFade();
        }
       else
        {
            // FadeIn runs before FadeOut every frame, so both can change alpha in one frame. With
            // handChack true and isOverlay true, alpha climbs by two fadeSpeed steps, for example
            // from 0 to 1 in 10 frames at 0.05.
            FadeIn();
            FadeOut();
        }
    }
    void SetColor()
    {
        m_Image.color = new Color(red, green, blue, alpha);
    }
}
