/*
 * Decides each frame whether the serialized overlay object and the scene's WaterOverlay object are
 * active. It reads scene state found by object name: a latched boss-attack flag, NareStart's
 * isChack, the PauseManager state, TutorialCollider.isHit and TipsUIFade.TipsFadeEnd. Start hides
 * the overlay and shows the water overlay. Update first lets Finalattack set the latch, then runs
 * one of three exclusive branches. In the last branch several checks can call SetActive in one
 * frame, and the last call wins.
 */
using UnityEngine;

public class ActiveSwitch : MonoBehaviour
{
    // BossFinalAttack
    private bool BossFinalAttack;

    // =============================================================================
    // シリアライズ宣言
    // =============================================================================

    [SerializeField]
    private GameObject m_Overlay;           // アクティブ

    [SerializeField] private GameObject m_WaterOverlay;      // WaterOverlay

    private PauseManager m_PauseManager;         // PauseManager取得
    private TutorialCollider m_TutorialCollider; // TutorialCollider取得
    private TipsUIFade m_TipsUIFade;             // TipsUIFade取得
    private DirectionCamera m_DirectionCamera;   // DirectionCamera
    private NareStart m_NareStart;             // NareStart取得
                                               // ****************初期化関数*****************
    void Start()
    {
        // This replaces the serialized reference. GameObject.Find returns only active objects, so
        // the result is null unless the water overlay is active when Start runs.
        m_WaterOverlay = GameObject.Find("WaterOverlay");
        m_PauseManager = FindObjectOfType<PauseManager>();
        m_TipsUIFade = FindObjectOfType<TipsUIFade>();
        m_TutorialCollider = FindObjectOfType<TutorialCollider>();
        if (GameObject.Find("NareStart") != null)
        {
            m_NareStart = FindObjectOfType<NareStart>();
        }
        m_Overlay.SetActive(false);
        if (GameObject.Find("WaterOverlay") != null)
        {
            m_WaterOverlay.SetActive(true);
        }
        if (GameObject.Find("DirectionCamera") != null)
        {
            m_DirectionCamera = FindObjectOfType<DirectionCamera>();
        }
    }
    void Update()
    {
        Finalattack();
        if (BossFinalAttack)
        {
            m_Overlay.SetActive(false);
        }
        else if (GameObject.Find("NareStart") != null)
        {
            if (m_NareStart.isChack)
            {
                m_Overlay.SetActive(false);
            }
            else
            {
                m_Overlay.SetActive(true);
            }

        }
        else
        {
            // The NEXT pause state turns the overlay off.
            if (m_PauseManager.m_PauseState == PauseState.NEXT)
            {
                m_Overlay.SetActive(false);
                // Every Find guard on WaterOverlay sees only an active object. After this
                // deactivation the later guarded SetActive(true) calls are skipped, so the water
                // overlay stays hidden.
                if (GameObject.Find("WaterOverlay") != null)
                {
                    m_WaterOverlay.SetActive(false);
                }
            }
            if (GameObject.Find("Tips") != null)
            {
                // Example: with Tips present, isHit and TipsFadeEnd both true and the pause state
                // NEXT, the NEXT check above hides the overlay and this branch shows it again, so
                // it ends the frame active.
                if (m_TutorialCollider.isHit && m_TipsUIFade.TipsFadeEnd)
                {
                    m_Overlay.SetActive(true);
                }
                else if (!m_TutorialCollider.isHit && m_TipsUIFade.TipsFadeEnd && GameObject.Find("WaterOverlay") == null)
                {
                    m_Overlay.SetActive(true);
                }

                if (!m_TutorialCollider.isHit && m_TipsUIFade.TipsFadeEnd)
                {
                    // Searches for "WaterOverlay", the name used in Start.
                    if (GameObject.Find("WaterOverlay") != null)
                    {
                        m_WaterOverlay.SetActive(true);
                    }

                }
                else
                {
                    if (GameObject.Find("WaterOverlay") != null)
                    {
                        m_WaterOverlay.SetActive(false);
                    }
                }
            }

            if (m_TutorialCollider.isHit && GameObject.Find("Tips") == null)
            {
                m_Overlay.SetActive(true);
            }

            // With no TutorialManager and no Tips object in the scene, the overlay is shown except
            // in the NEXT pause state.
            if (GameObject.Find("TutorialManager") == null && GameObject.Find("Tips") == null && m_PauseManager.m_PauseState != PauseState.NEXT)
            {
                m_Overlay.SetActive(true);
            }
        }
    }
    private void Finalattack()
    {
        // Looked up here, as it may have been inactive at Start.
        if (GameObject.Find("DirectionCamera") != null && GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>().IsDirectionBetween)
        {
            BossFinalAttack = true;
        }

    }
}
