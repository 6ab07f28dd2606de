/*
 * Runs a timed narration script once a water bullet has hit the TutorialCollider while isTutorial
 * is on. Two counters grow by 0.1 per second. The first freezes the player and drives the
 * narration, the subtitle and the isFadeStart flag read by TutorialFade. The second ends the
 * screen switch and hands over to the girl-hand tutorial. Resporn skips straight to that handover.
 */
using UnityEngine;
using UnityEngine.Playables;
public class TutorialManager : MonoBehaviour
{
    [SerializeField]
    private float debug;
    public float narrationCounter;
    public float narrationCounter2;
    bool narestop;
    bool narestop2;

    public bool TutorialSwitch;
    bool ScreenSwicth;

    public bool SCREENSWICTH { get { return ScreenSwicth; } }

    public bool Resporn;
    public bool GirlHandTutorial;

    public bool GIRLHANDTUTORIAL { get { return GirlHandTutorial; } }

    [Header("trueにするとチュートリアルが始まる")]
    [Header("trueにするとプレイヤーが動かなくなるので注意")]
    [Space(10)]
    public bool isTutorial;
    [Space(10)]
    public bool isFadeStart;

    public GameObject[] m_Narration;

    [SerializeField]
    GameObject zimaku;

    PlayerCamera m_PlayerCamera;
    TutorialCollider m_TutorialCollider;
    Player m_Player;
    // Start is called before the first frame update
    void Start()
    {
        m_PlayerCamera = FindObjectOfType<PlayerCamera>();
        m_TutorialCollider = FindObjectOfType<TutorialCollider>();
        m_Player = FindObjectOfType<Player>();
        zimaku.SetActive(false);
        // m_Narration needs at least four elements, or Start throws. All four start hidden.
        m_Narration[0].SetActive(false);
        m_Narration[1].SetActive(false);
        m_Narration[2].SetActive(false);
        m_Narration[3].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        debug = narrationCounter;
        if (isTutorial)
        {
            if (m_TutorialCollider.isHit && !Resporn)
            {
                if (!narestop2)
                {
                    narrationCounter2 += 0.1f * Time.deltaTime;
                }
                if (!narestop)
                {
                    ScreenSwicth = true;
                    TutorialSwitch = true;
                    // These states are set every frame until narestop, which keeps the player idle
                    // for the whole narration.
                    m_Player.m_PlayerMoveState = PlayerMoveState.IDLE;
                    m_Player.m_PlayerState = PlayerState.IDLE;
                    narrationCounter += 0.1f * Time.deltaTime;
                }
                // At 0.1 per second, the first narration appears after 1 s and the subtitle after
                // 1.5 s.
                if (narrationCounter >= 0.1f)
                {
                    m_Narration[0].SetActive(true);
                }
                if (narrationCounter >= 0.15f)
                {
                    zimaku.SetActive(true);
                }
                if (narrationCounter >= 0.6f)
                {
                    // Only the inner 0.7 bound matters. At about 7 s it starts the TutorialFade
                    // fade-out and hides the subtitle.
                    if (narrationCounter >= 0.7f)
                    {
                        isFadeStart = true;
                        zimaku.SetActive(false);
                    }
                }
                // At 8 s the counter resets to 0 and stops, so the thresholds above no longer fire
                // and the player moves again.
                if (narrationCounter >= 0.8f)
                {
                    narrationCounter = 0f;
                    narestop = true;
                    m_Player.m_PlayerMoveState = PlayerMoveState.MOVE;
                    m_Player.m_PlayerState = PlayerState.PLAY;
                }
                // The second counter has its own stop flag, so the screen switch ends at 9.4 s and
                // the handover comes at 10 s.
                if (narrationCounter2 >= 0.94f)
                {
                    ScreenSwicth = false;
                }

                if (narrationCounter2 >= 1.0f)
                {
                    narrationCounter2 = 0f;
                    narestop2 = true;
                    TutorialSwitch = false;
                    GirlHandTutorial = true;
                }
            }
            else if (Resporn)
            {
                TutorialSwitch = false;
                GirlHandTutorial = true;
            }
        }
    }
}
