/*
 * Runs a boss stage's win and lose flow and survives scene loads, keeping a single instance. On
 * start and after every active-scene change, Initialize clears the death flags and re-finds the
 * player, girl and boss. It hands the crystal state to the boss and shows the matching leg aura
 * objects. Update then polls the three death checks each frame, and the first outcome fades out.
 * That outcome schedules a scene change or reload. After a stage clear the manager unsubscribes
 * from scene changes and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossStageManager : MonoBehaviour
{
    /// <summary>
    /// These three flags are reset to false by Initialize and copied from the scene components
    /// every frame in Update.
    /// </summary>
    public bool Player_isDead { get; private set; }
    public bool Sister_isDead { get; private set; }
    public bool Boss_isDead { get; private set; }
    [SerializeField]
    private SceneType sceneType;

    /// <summary>
    /// Passed to Boss.Setting and read by SetPlayerAura to decide which leg auras are switched on.
    /// </summary>
    BossCrystalState crystalState;

    //指定オブジェとか
    GameObject Player;
    GameObject Sister;
    GameObject Boss;

    GameObject PlayerAuraLeg_L;
    GameObject PlayerAuraLeg_R;

    /// <summary>
    /// Latch so StageClear or GameOver starts the fade and schedules its delayed call only once;
    /// Initialize re-arms it for the next scene.
    /// </summary>
    bool m_Once = true;

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        
        // The count includes this object, so more than one means an earlier persisted copy exists
        // and this newer one removes itself.
        if (FindObjectsOfType<BossStageManager>().Length > 1)
        {
            Destroy(this.gameObject);
        }

    }
    void Start()
    {
        Initialize();

        // Because the object persists, its references to the previous scene's objects no longer
        // apply, so Initialize runs again after each active-scene change.
        SceneManager.activeSceneChanged += ActiveSceneChanged;

    }

    private void ActiveSceneChanged(Scene arg0, Scene arg1)
    {
        Initialize();
    }

    private void Initialize()
    {
        Player_isDead = false;
        Sister_isDead = false;
        Boss_isDead = false;
        m_Once = true;
        //指定オブジェとか
        Player = GameObject.FindGameObjectWithTag("Player");
        Sister = GameObject.FindGameObjectWithTag("Girl");
        Boss = GameObject.Find("Boss");
        Boss.GetComponent<Boss>().Setting(crystalState);

        PlayerAuraLeg_L = GameObject.Find("PlayerAuraLeg_L");
        PlayerAuraLeg_R = GameObject.Find("PlayerAuraLeg_R");
        // Both auras start hidden because SetPlayerAura only ever activates them; a crystal state
        // matching none of its cases leaves both off.
        PlayerAuraLeg_L.SetActive(false);
        PlayerAuraLeg_R.SetActive(false);
        SetPlayerAura();
    }
    // Update is called once per frame
    void Update()
    {
        Player_isDead = Player.GetComponent<Player>()._PlayerDeathCheck;
        Sister_isDead = Sister.GetComponent<Girl>()._GirlDeathCheck;
        Boss_isDead = Boss.GetComponent<Boss>().IsDead;

        // Boss death is checked before player or sister death, so if both happen in the same frame
        // the stage counts as cleared.
        if (Boss_isDead)
        {
            StageClear();
        }
        else if (Player_isDead || Sister_isDead)
        {
            GameOver();
        }

    }

    void StageClear()
    {
        if (m_Once)
        {
            m_Once = false;
            // The panel is set to white with zero alpha before fading, so a clear fades to white
            // while GameOver keeps the panel's current color.
            GameObject.Find("FadePanel").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            FindObjectOfType<FadeController>().ImageReset();
            FindObjectOfType<FadeController>().IsFadeOut = true;

            // The 1.5-second delay gives the fade time to play before SceneChange runs.
            Invoke("SceneChange", 1.5f);
        }
    }
    void GameOver()
    {
        if (m_Once)
        {
            m_Once = false;
            FindObjectOfType<FadeController>().IsFadeOut = true;

            Invoke("ReloadScene", 1.5f);
        }
    }

    void ReloadScene() {
        //現在のシーンを再読み込みする
        SceneMgr.GetInstance().ReloadScene();
    }

    void SceneChange() {
        SceneMgr.GetInstance().ChangeScene(sceneType);

        // 終わったから削除
        SceneManager.activeSceneChanged -= ActiveSceneChanged;
        Destroy(this.gameObject);
    }

    private void CrystalStateUpdate()
    {
        switch (GameObject.FindGameObjectsWithTag("Crystal").Length)
        {
            case 1:
                crystalState = BossCrystalState.BothLegBreak;
                break;
            case 2:
                if (GameObject.Find("WeakPoint_L") == null)
                {
                    crystalState = BossCrystalState.LeftLegBreak;
                }
                else
                {
                    crystalState = BossCrystalState.RightLegBreak;
                }
                break;
        }
        SetPlayerAura();
    }
    private void SetPlayerAura()
    {
        switch (crystalState)
        {
            case BossCrystalState.LeftLegBreak:
                PlayerAuraLeg_L.SetActive(true);
                break;
            case BossCrystalState.RightLegBreak:
                PlayerAuraLeg_R.SetActive(true);
                break;
            case BossCrystalState.BothLegBreak:
                PlayerAuraLeg_L.SetActive(true);
                PlayerAuraLeg_R.SetActive(true);
                break;
        }
    }
}
