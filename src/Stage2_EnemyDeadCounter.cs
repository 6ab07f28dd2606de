/*
 * Opens a gate once every enemy found at Start is dead and not in a dragged respawn, then briefly
 * switches to a goal camera. The first time all enemies are down, it destroys the respawn checker,
 * disables the gate's collider and schedules the gate's particles to stop. After that it starts a
 * delayed camera coroutine every frame. So CameraChange keeps running until the fade object
 * reports fadeOutCheck and check is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage2_EnemyDeadCounter : MonoBehaviour
{
    public GameObject gate;
    [SerializeField]
    private GameObject[] enemies;
    [SerializeField]
    private bool gateOpen;
    private bool isEnemyAllDead;
    private GameObject girl;
    private bool openCheck;
    GameObject m_PlayerCamera;
    GameObject m_GoalCamera;
    Player m_Player;
    Stage2GoalFade m_Stage2GoalFade;
    TutorialEndFade m_TutorialEndFade;
    PlayerCamera _PlayerCamera;
    bool check = false;
    public float counter;
    public bool countercheck = false;
    public bool cameracheck = true;
    
    void Start()
    {
        gateOpen = false;
        openCheck = false;
        // If no enemies are found, the loop in Update never runs and gateOpen stays false.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        girl = GameObject.FindGameObjectWithTag("Girl");
        _PlayerCamera = FindObjectOfType<PlayerCamera>();
        m_Stage2GoalFade = FindObjectOfType<Stage2GoalFade>();
        m_TutorialEndFade = FindObjectOfType<TutorialEndFade>();
        m_Player = FindObjectOfType<Player>();
        m_PlayerCamera = GameObject.Find("PlayerCamera");
        m_GoalCamera = GameObject.Find("GoalCamera");
        m_PlayerCamera.SetActive(cameracheck);
        m_GoalCamera.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        foreach (GameObject enemy in enemies)
        {
            // The loop breaks at the first enemy that is alive or in a dragged respawn, so
            // gateOpen ends true only when every enemy passes.
            if (enemy.GetComponent<Enemy>().GetIsDead && !enemy.GetComponent<Enemy>().GetDraggedSpawn)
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
            if (!openCheck)
            {
                openCheck = true;
                Destroy(FindObjectOfType<Stage2_RespawnChecker>().gameObject);
                // This coroutine is started by its method name, so the string must match that
                // name.
                StartCoroutine("AuraStopCoroutine");
                gate.GetComponentInChildren<Collider>().enabled = false;
                
            }
            // Runs every frame while the gate is open, and each coroutine started here calls
            // CameraChange 1.5 seconds later.
            StartCoroutine("CameraSllow");
        }
    }

    IEnumerator AuraStopCoroutine() 
    {
        yield return new WaitForSeconds(3.3f);
        gate.GetComponent<ParticleSystem>().Stop();
    }
    IEnumerator CameraSllow()
    {
        yield return new WaitForSeconds(1.5f);
        CameraChange();
    }

    private void CameraChange()
    {
        

        if (!check)
        {
            m_Player.m_PlayerMoveState = PlayerMoveState.IDLE;
            m_Stage2GoalFade.fadecheck = true;
            if (m_Stage2GoalFade.fadeStartEnd)
            {
                // counter grows by 0.1 per second while fadeStartEnd holds, so reaching 0.5 takes
                // about 5 seconds of goal-camera view.
                counter += 0.1f * Time.deltaTime;
                
                m_GoalCamera.SetActive(true);
                cameracheck = false;
                m_PlayerCamera.SetActive(cameracheck);
            }


            // Once the threshold is reached, each call restores the player camera and movement.
            // counter is reset, and later calls skipped, only once fadeOutCheck is set.
            if (counter >= 0.5f)
            {
                countercheck = true;
                m_GoalCamera.SetActive(false);
                cameracheck = true;
                m_PlayerCamera.SetActive(cameracheck);
                m_Player.m_PlayerMoveState = PlayerMoveState.MOVE;
            
                if (m_Stage2GoalFade.fadeOutCheck)
                {
                    check = true;
                    counter = 0;
                }
            }
        }
    }
}
