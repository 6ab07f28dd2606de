/*
 * Watches the tutorial stage's goal, player-death and sister-drag flags and runs the game-over
 * reload. Start fetches the objects and starts a short coroutine that sets the FadeController's
 * fade-in. Update copies Goal.IsGoal, Player._PlayerDeathCheck and EnemyManager.DragEnd into the
 * public properties each frame. On death or drag, a ButtonB press while DeathTips.isStop is true
 * calls GameOver, which fades out and loads a scene 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// チュートリアルステージのマネージャー。
/// </summary>
public class StageManager_Tutorial : MonoBehaviour
{
    //プレイヤーが倒れたかの判定
    public bool Player_isDead { get; private set; }
    //ゴールしたかの判定
    public bool Player_isGoal { get; private set; }
    //シスターを引きずったかの判定
    public bool IsTakeAwaySister { get; private set; }
    /// <summary>
    /// This is set only when a DeathTips object exists; without one, the game-over input is never
    /// read.
    /// </summary>
    private bool hasDeathTips;
    //プレイヤーのゴールと倒れた時の確認
    private GameObject m_Player;
    //ゴールした際の処理
    private GameObject m_Goal;
    // シスターを引きずるかの確認
    private GameObject m_EnemyManager;

    //チュートリアルコライダーとの判定を取る用
    private TutorialCollider m_TutorialCollider;

    private DeathTips m_DeathTips;



    /// <summary>
    /// This makes GameOver act only once: both branches clear it before scheduling the reload, so
    /// later presses do nothing.
    /// </summary>
    bool m_Once = true;

    // Use this for initialization
    void Start()
    {
        Player_isDead = false;
        Player_isGoal = false;
        IsTakeAwaySister = false;
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_Goal = GameObject.Find("Goal");
        m_EnemyManager = GameObject.FindGameObjectWithTag("EnemyManager");
        StartCoroutine("WaitFade");

        m_TutorialCollider = FindObjectOfType<TutorialCollider>();

        if (GameObject.Find("DeathTips") != null)
        {
            m_DeathTips = FindObjectOfType<DeathTips>();
            hasDeathTips = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetComponent runs every frame on the cached objects, and the goal check takes priority
        // over death or drag in the same frame.
        Player_isGoal = m_Goal.GetComponent<Goal>().IsGoal;
        Player_isDead = m_Player.GetComponent<Player>()._PlayerDeathCheck;
        IsTakeAwaySister = m_EnemyManager.GetComponent<EnemyManager>().DragEnd;

        //ゴールした時
        if (Player_isGoal == true)
        {
            StageClear();
        }
        else if (Player_isDead == true || IsTakeAwaySister == true)
        {//倒れたか、シスターを引きずった判定
            if (hasDeathTips == true)
            {
                if (Input.GetButtonDown("ButtonB") && m_DeathTips.isStop == true)
                {
                    GameOver();
                }

            }
        }
    }

    /// <summary>
    /// ステージクリア。
    /// </summary>
    void StageClear()
    {
        

    }

    /// <summary>
    /// ゲームオーバー。
    /// </summary>
    void GameOver()
    {

        if (m_Once == true)
        {
            // isHit picks the target: true loads Tutorial_Resporn, and false reloads through
            // SceneMgr.
            if (m_TutorialCollider.isHit == true)
            {
                m_Once = false;
                StartCoroutine("Wait");
                // The fade-out starts 0.5 s in through Wait, and Invoke calls the load by name at
                // 2.5 s, leaving the fade 2 s to run.
                Invoke("ReloadScene", 2.5f);
            }
            else
            {
                m_Once = false;
                StartCoroutine("Wait");
                Invoke("ReloadScene2", 2.5f);
            }
        }

    }

    /// <summary>
    /// シーンを再読み込みする。
    /// </summary>
    void ReloadScene()
    {

        SceneManager.LoadScene("Tutorial_Resporn");
    }
    void ReloadScene2()
    {

        SceneMgr.GetInstance().ReloadScene();


    }

    //遊び方ステージのチュートリアルのリスポーン用
    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<FadeController>().IsFadeOut = true;

    }


    //フェードイン用
    private IEnumerator WaitFade()
    {
        // Two frames pass before the flag is set, so every object present at load has run its
        // Start by then.
        yield return null;
        yield return null;

        FindObjectOfType<FadeController>().IsFadeIn = true;

    }
}
