/*
 * Runs the in-game pause menu as a two-state machine in m_PauseState, with two entries: back to
 * the game, or back to the title. Start finds the UI objects by name and hides the panel. It also
 * picks either the tutorial or the normal player, plus an optional demo player. Each frame, Update
 * runs PauseOff, which keeps controls unpaused and watches for the pause input. Otherwise it runs
 * PauseOn, which shows the panel, marks player and camera paused, and hands input to BackGame or
 * TitleBack. Those two set Time.timeScale to 0 and restore it to 1 when the menu closes or the
 * title loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// Copied from m_PauseState at the start of every Update and exposed read-only through PAUSEON.
    /// </summary>
    private bool pauseon;

    public bool PAUSEON
    {
        get { return pauseon; }
    }

    //ポーズのリソース

    //押した時の音
    public AudioClip openPause;

    //閉じたときの音
    public AudioClip closePause;

    //BGMを選択したときの音
    public AudioClip selectPause;

    //音を鳴らすコンポーネント
    private AudioSource sound;

    //ゲームバックのオブジェクト
    private GameObject m_BackGame;

    //タイトルのオブジェクト
    private GameObject m_TitleBack;

    //ポーズ画面の親オブジェクト
    private GameObject m_Pause;

    //カーソル
    private GameObject m_Cursol;

    //タイトル番
    private GameObject m_Cursol2;

    //ゲームバックの位置
    private Vector3 v_BackGame;

    //タイトルバックのしたち
    private Vector3 v_TitleBack;

    //ゲームバックのポジション
    private RectTransform R_BackGame;

    //タイトルバックのポジション
    private RectTransform R_TitleBack;

    //MenuStateを呼び出す
    private MenuState m_MenuState;

    //PauseStateを呼び出す
    public PauseState m_PauseState;

    private TutorialManager m_TutorialManager;

    private Player m_Player;

    private Player_Tutorial m_Player_Tutorial;

    private PlayerCamera m_PlayerCamera;

    private Player_Demo m_Player_Demo;

    private NareStart m_NareStart;

    //ポーズ画面をフェードインさせたときに閉じないためのもの
    bool pauseOffState;

    /// <summary>
    /// While true, PauseOff ignores the pause inputs. Only Start resets it in this class, so
    /// whatever sets it must clear it.
    /// </summary>
    public bool PauseOffState_ { get => pauseOffState; set => pauseOffState = value; }

    // Start is called before the first frame update
    void Start()
    {
        pauseOffState = false;

        //オブジェクトを探してる
        m_BackGame = GameObject.Find("BackGame");
        m_TitleBack = GameObject.Find("TitleBack");
        // GameObject.Find returns only active objects. PerPause and Cursol2 must therefore be
        // active when the scene loads, and must be found before they are hidden below.
        m_Pause = GameObject.Find("PerPause");
        m_Cursol = GameObject.Find("Cursol");
        m_Cursol2 = GameObject.Find("Cursol2");

        // Not reset when the menu closes. Closing from the title entry with Pause leaves TITLEBACK
        // selected the next time the menu opens.
        m_MenuState = MenuState.GAMEBACK;
        m_PauseState = PauseState.OFF;

        //ポーズの親オブジェクトを非アクティブにしている + カーソルの処理
        m_Pause.SetActive(false);
        m_Cursol.SetActive(true);
        m_Cursol2.SetActive(false);

        sound = GetComponent<AudioSource>();
        m_TutorialManager = FindObjectOfType<TutorialManager>();

        //チュートリアルならチュートリアル%タートルのスクリプトを持ってくる
        if (GameObject.Find("Player_Tutorial") != null)
        {
            // Exactly one of m_Player_Tutorial and m_Player is assigned, chosen by whether an
            // object named Player_Tutorial exists.
            m_Player_Tutorial = FindObjectOfType<Player_Tutorial>();
        }
        //違うのなら普通のやつのスクリプトを持ってくる
        else
        {
            m_Player = FindObjectOfType<Player>();
        }

        // m_PlayerCamera, like m_TutorialManager, is used every frame without a null check, so the
        // scene must contain both.
        m_PlayerCamera = FindObjectOfType<PlayerCamera>();

        //Player_Demoの中に入ったときの処理
        if (GameObject.Find("Player_Demo") != null)
        {
            m_Player_Demo = FindObjectOfType<Player_Demo>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //PauseOnの状態になったか
        switch (m_PauseState)
        {
            //pauseonがfalse + オフの呼び出し
            case PauseState.OFF:
                // While unpaused, PauseOff runs every frame and rewrites NOPAUSE each time.
                pauseon = false;
                PauseOff();
                break;

            //フラグのオンか
            case PauseState.ON:
                pauseon = true;
                PauseOn();
                break;
        }
    }

    /// <summary>
    /// Runs every frame while paused. The Find checks match by object name, so m_Player is only
    /// touched when an object named Player exists.
    /// </summary>
    void PauseOn()
    {
        m_Pause.SetActive(true);

        //操作系を止める処理
        //Stage中のプレイヤー
        if (GameObject.Find("Player") != null)
        {
            m_Player.m_PlayerPause = PlayerPause.PAUSENOW;
        }

        //チュートリアル中のプレイヤー
        if (GameObject.Find("Player_Tutorial") != null)
        {
            m_Player_Tutorial.m_PlayerPause = Player_Tutorial.PlayerPauseTutorial.PAUSENOW;
        }

        m_PlayerCamera.m_CameraPause = CameraPause.PAUSENOW;

        //移動できない時間のプレイヤー
        if (GameObject.Find("Player_Demo") != null)
        {
            m_Player_Demo.m_PlayerDemoPause = Player_Demo.PlayerDemoPause.PAUSENOW;
        }

        //PauseのSTATEが今どの状態か
        switch (m_MenuState)
        {
            //ゲームバックの状態のときの呼び出す
            case MenuState.GAMEBACK:
                BackGame();
                break;

            //タイトルバックの状態のときの呼び出す
            case MenuState.TITLEBACK:
                TitleBack();
                break;
        }
    }

    void PauseOff()
    {
        //一度オフにして
        m_Pause.SetActive(false);

        //操作系の処理
        if (GameObject.Find("Player") != null)
        {
            m_Player.m_PlayerPause = PlayerPause.NOPAUSE;
        }

        if (GameObject.Find("Player_Tutorial") != null)
        {
            m_Player_Tutorial.m_PlayerPause = Player_Tutorial.PlayerPauseTutorial.NOPAUSE;
        }

        m_PlayerCamera.m_CameraPause = CameraPause.NOPAUSE;

        if (GameObject.Find("Player_Demo") != null)
        {
            m_Player_Demo.m_PlayerDemoPause = Player_Demo.PlayerDemoPause.NOPAUSE;
        }

        //ポーズほうに移行できる移行できる変数
        if (Input.GetButtonDown("Pause") && !m_TutorialManager.TutorialSwitch || Input.GetKeyDown(KeyCode.Space) && !m_TutorialManager.TutorialSwitch)
        {
            // The enclosing condition groups as (Pause && !TutorialSwitch) || (Space &&
            // !TutorialSwitch). Either input opens the menu, but only when TutorialSwitch is
            // false.
            if(!PauseOffState_)
            {
                print("asdfghjkl");
                if (GameObject.Find("DirectionCamera") != null)
                {
                    // Opening is refused while a DirectionCamera object reports
                    // IsDirectionBetween.
                    if (GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>().IsDirectionBetween)
                    {
                        return;
                    }
                }

                // The menu shows on the next Update. The Pause press that opened it is then no
                // longer a button-down, so BackGame does not close it again at once.
                m_PauseState = PauseState.ON;

                sound.PlayOneShot(openPause);
            }
        }
    }

    void BackGame()
    {
        // Set on every frame this entry is selected. Update still runs at timeScale 0, so input
        // keeps being read.
        Time.timeScale = 0;

        //カーソル制御
        m_Cursol.SetActive(true);
        m_Cursol2.SetActive(false);

        //カーソルの座標位置
        if (Input.GetAxis("LeftStickX") >= 0.2f)
        {
            // After switching, the next frame runs TitleBack, which needs the stick at -0.2 or
            // less to switch back. Holding right therefore plays the select sound only once.
            sound.PlayOneShot(selectPause);

            m_MenuState = MenuState.TITLEBACK;
        }

        if (Input.GetButtonDown("ButtonB")
            || Input.GetButtonDown("Pause")
            || Input.GetKeyDown(KeyCode.Space))
        {

            sound.PlayOneShot(closePause);

            m_PauseState = PauseState.OFF;
            // Time.timeScale is restored in the same step that closes the menu, so gameplay
            // resumes when PauseOff takes over.
            Time.timeScale = 1;
        }
    }

    void TitleBack()
    {
        Time.timeScale = 0;

        //カーソル制御
        m_Cursol.SetActive(false);
        m_Cursol2.SetActive(true);

        //カーソルの座標位置
        if (Input.GetAxis("LeftStickX") <= -0.2f)
        {
            // Mirror of BackGame: a left push of 0.2 or more returns the cursor to the game entry.
            sound.PlayOneShot(selectPause);

            m_MenuState = MenuState.GAMEBACK;
        }

        //ポーズを閉じる: ButtonB and Space select the title here
        if (Input.GetButtonDown("Pause"))
        {
            sound.PlayOneShot(closePause);

            m_PauseState = PauseState.OFF;
            Time.timeScale = 1;
        }

        //選択
        if (Input.GetButtonDown("ButtonB")
            || Input.GetKeyDown(KeyCode.Space))
        {
            sound.PlayOneShot(selectPause);

            // Time.timeScale is global and survives a scene load, so it is restored here so the
            // Title scene does not start frozen.
            SceneManager.LoadScene("Title");
            Time.timeScale = 1;
        }
    }
}
