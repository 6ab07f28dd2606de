using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoBehaviour
{
    private static SceneMgr Instance;
    [SerializeField] private SceneTypeSet m_SceneTypes;

    private string m_PrevSceneName;
    private float m_SleepTime;

    //**************************************************
    // public関数
    //**************************************************

    public void ResetSleepTime()
    {
        m_SleepTime = 0;
    }

    /// <summary>
    /// シーンマネージャーのインスタンスを取得
    /// </summary>
    /// <returns>シーンマネージャーのインスタンス</returns>
    public static SceneMgr GetInstance()
    {
        if (Instance == null)
        {
            // Searched lazily. Stays null and logs an error when no SceneMgr exists.
            Instance = FindObjectOfType<SceneMgr>();

            if (Instance == null)
            {
                Debug.LogError("SceneMgr Instance Error");
            }
        }

        return Instance;
    }

    //**************************************************
    // private関数
    //**************************************************

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        // Keeps the manager alive across single-mode scene loads.
        DontDestroyOnLoad(this.gameObject);
        // A copy from a reloaded scene destroys itself.
        if (FindObjectsOfType<SceneMgr>().Length > 1)
            Destroy(this.gameObject);

        //カーソル非表示
        Cursor.visible = false;
    }

    // Use this for initialization
    private void Start ()
    {
        // Fills the type-to-name table. A ChangeScene call before this fails on lookup.
        m_SceneTypes.SetSceneName();
    }

    // Update is called once per frame
    private void Update ()
    {
        // ESCキーかPause+Selectでタイトルへ
        if(Input.GetKeyDown(KeyCode.Escape) || (Input.GetButton("Pause") && Input.GetButtonDown("Select")))
        {
            // Select pressed while Pause is held.
            ChangeScene(SceneType.Title);
        }
    }

    /// <summary>
    /// シーンを変更
    /// </summary>
    /// <param name="type">切り替えたいシーンのタイプ</param>
    public void ChangeScene(SceneType type)
    {
        // Recorded before loading. Only ChangeScene sets it, so ReloadScene keeps the earlier
        // value.
        m_PrevSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync(m_SceneTypes.GetSceneName(type));
    }

    /// <summary>
    /// 前のシーンに戻る
    /// </summary>
    public void ChangePrevScene()
    {
        // Unset until ChangeScene has run at least once.
        SceneManager.LoadSceneAsync(m_PrevSceneName);
    }

    /// <summary>
    /// 現在のシーンを再読み込みする
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// 現在のシーンの名前を取得
    /// </summary>
    /// <returns>現在のシーンの名前</returns>
    public string GetSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
    
    public string GetPrevSceneName()
    {
        return m_PrevSceneName;
    }

    public void TimeStop()
    {
        // A scale of zero halts deltaTime-based motion, WaitForSeconds and Invoke delays.
        Time.timeScale = 0f;
    }

    public void TimeStart()
    {
        Time.timeScale = 1f;
    }

    public void TimeSet(float scale)
    {
        Time.timeScale = scale;
    }
    /// <summary>
    /// ゲームを終了する
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }
}
