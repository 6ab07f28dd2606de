/*
 * Opens the tutorial's exit once every enemy tagged "Enemy" at start is finished. Start caches the
 * enemies and scene objects and shows the player camera instead of the goal camera. Each frame
 * Update checks all enemies. When the gate may open, it destroys the gate and calls CameraChange,
 * which stops the player and raises the end-fade flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EDTutorial : MonoBehaviour
{
    public GameObject gate;
    [SerializeField] private GameObject[] enemies;
    [SerializeField] private bool gateOpen;
    private bool isEnemyAllDead;
    private GameObject girl;
    private GameObject m_PlayerCamera;
    private GameObject m_GoalCamera;
    Player m_Player;
    Stage2GoalFade m_Stage2GoalFade;
    TutorialEndFade m_TutorialEndFade;
    PlayerCamera _PlayerCamera;

    bool check;

    // Start is called before the first frame update
    void Start()
    {
        gateOpen = false;
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        girl = GameObject.FindGameObjectWithTag("Girl");
        _PlayerCamera = FindObjectOfType<PlayerCamera>();
        m_Stage2GoalFade = FindObjectOfType<Stage2GoalFade>();
        m_TutorialEndFade = FindObjectOfType<TutorialEndFade>();
        m_Player = FindObjectOfType<Player>();
        m_PlayerCamera = GameObject.Find("PlayerCamera");
        m_GoalCamera = GameObject.Find("GoalCamera");

        m_PlayerCamera.SetActive(true);
        m_GoalCamera.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // gateOpen ends true only if every enemy passes. The first enemy still alive, or dead but
        // marked as a dragged spawn, sets it false and stops the loop. With an empty enemy list
        // the loop never runs, and gateOpen keeps the false set in Start.
        foreach (var enemy in enemies)
        {
            if (enemy.GetComponent<Enemy_Tutorial>().GetIsDead && !enemy.GetComponent<Enemy_Tutorial>().GetDraggedSpawn)
            {
                gateOpen = true;
            }
            else
            {
                gateOpen = false;
                break;
            }
        }

        if (gateOpen)
        {
            Destroy(gate);
            CameraChange();
        }
    }

    void CameraChange()
    {
        if (!check)
        {
            m_Player.m_PlayerMoveState = PlayerMoveState.IDLE;
            m_TutorialEndFade.fadecheck = true;
        }
    }
}
