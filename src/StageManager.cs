/*
 * Polls the goal, player and enemy manager every frame for goal, death and sister-taken states,
 * and starts the fade-in when the scene begins. After a death or a taken sister, a ButtonB press
 * while DeathTips reports isStop starts game over. Game over fades out after 0.5 seconds and
 * reloads the scene after 2.5 seconds, and it runs once per scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageManager : MonoBehaviour
{
    public bool Player_isDead { get; private set; }
    public bool Player_isGoal { get; private set; }
    public bool IsTakeAwaySister { get; private set; }

    // プレイヤーへの参照
    private GameObject m_Player;
    // ゴールへの参照
    private GameObject m_Goal;
    // 敵のマネージャーへの参照
    private GameObject m_EnemyManager;

    /// <summary>
    /// Guards GameOver so that repeated presses do not queue more reloads.
    /// </summary>
    private bool m_Once = true;

    private DeathTips m_DeathTips;
    private bool hasDeathTips = false;

    // Start is called before the first frame update
    void Start()
    {
        Player_isDead = false;
        Player_isGoal = false;
        IsTakeAwaySister = false;

        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_Goal = GameObject.Find("Goal");
        m_EnemyManager = GameObject.FindGameObjectWithTag("EnemyManager");

        FindObjectOfType<FadeController>().IsFadeIn = true;

        // DeathTips is optional; without it, the game-over press is ignored.
        if (GameObject.Find("DeathTips") != null)
        {
            m_DeathTips = FindObjectOfType<DeathTips>();
            hasDeathTips = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Player_isGoal = m_Goal.GetComponent<Goal>().IsGoal;
        Player_isDead = m_Player.GetComponent<Player>()._PlayerDeathCheck;
        IsTakeAwaySister = m_EnemyManager.GetComponent<EnemyManager>().DragEnd;

        // The goal takes precedence, so once it is reached the death and sister checks are
        // skipped.
        if (Player_isGoal)
        {
            StageClear();
        }
        else if (Player_isDead || IsTakeAwaySister)
        {
            if (hasDeathTips && Input.GetButtonDown("ButtonB") && m_DeathTips.isStop)
            {
                GameOver();
            }
        }
    }

    private void StageClear()
    {
    }

    private void GameOver()
    {
        if (m_Once)
        {
            m_Once = false;
            StartCoroutine(Wait());

            // With a FadeTime of 1, the fade that starts at 0.5 seconds ends about a second before
            // this reload.
            Invoke("ReloadScene",2.5f);
        }
        
    }

    private void ReloadScene()
    {
        SceneMgr.GetInstance().ReloadScene();
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<FadeController>().IsFadeOut = true;
    }
}
