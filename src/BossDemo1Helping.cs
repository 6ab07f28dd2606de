/*
 * Runs a rescue sequence. After three seconds the girl sinks and R or ButtonB lifts her. Sinking
 * to -1.5 fades in a game-over panel that reloads the scene, while reaching y 0 plays Idle and
 * sets timelineFlag, which BossDemo1Controller reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BossDemo1Helping : MonoBehaviour
{
    [SerializeField] private GameObject Girl;
    [SerializeField] private UnityEngine.UI.Image fadePanel;
    [SerializeField] private UnityEngine.UI.Image gameOverPanel;

    public float startTime;
    public float smoothTime;
    private float girlPosY;

    public bool timelineFlag;

    /// <summary>
    /// アニメーター
    /// </summary>
    Animator m_Animator;

    private Color fadeColor = new Color(0,0,0,0.01f);

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //アニメーター取得
        m_Animator = Girl.GetComponent<Animator>();

        startTime += Time.deltaTime;

        if (Girl.transform.position.y <= -1.5)
        {
            // fadeColor × 200 adds 2 alpha per second, so from 0 the panel reaches 0.9 and the
            // scene reloads after about 0.45 s.
            gameOverPanel.color += fadeColor * 200.0f * Time.deltaTime;
        }
        // ゲームオーバーパネル見えたら
        if(gameOverPanel.color.a >= 0.9f)
        {
        // リセット
            SceneManager.LoadScene("BossDemo1");
        }
        //もし女の子が元の高さまで戻ったら
        if(Girl.transform.position.y >= 0)
        {
            //イドルアニメーション呼び出し
            m_Animator.CrossFade("Idle", 0.1f);
            timelineFlag = true;
        }
        else if (startTime >= 3)
        {
            // girlPosY accumulates: it falls 0.05 per second and each press adds 0.05, so one
            // press cancels one second of sinking. Lerp then moves her by girlPosY × smoothTime ×
            // deltaTime per frame.
            girlPosY -= 0.05f * Time.deltaTime;

            if (Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("ButtonB"))
            {
                girlPosY += 0.05f;
            }
            

            Girl.transform.position = Vector3.Lerp(Girl.transform.position, Girl.transform.position + new Vector3(0, girlPosY, 0), smoothTime * Time.deltaTime);
        }
    }
}
