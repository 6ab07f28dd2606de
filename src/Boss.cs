/*
 * Drives a three-phase boss as a per-frame state machine. Update compares CurrentState with last
 * frame's value, resets m_Timer on a change, and calls the handler for the current state, whose
 * `if (m_TriggerStateChange)` block does one-time entry work. Handlers move on after a timed
 * interval or once an Animator clip has played through. CrystalBreak, sent by WeakPoint, jumps to
 * a knockdown chosen by how many Crystal-tagged objects exist. Setting picks the starting state
 * from which leg crystals are already broken, and SettingDetail applies animator and player
 * effects two frames later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Boss : MonoBehaviour {

    /// <summary>
    /// Speed given to the NavMeshAgent on entering Move_1 and Move_2; attack and knockdown entries
    /// set the agent speed to 0 or disable the agent.
    /// </summary>
    [SerializeField,Header("値は小数で入力できます")]
    [Header("時間の単位は秒です")]
    [Header("移動速度")]
    float m_MoveSpeed = 1.0f;

    /// <summary>
    /// Seconds Move_1 chases before switching to Attack_1, measured by m_Timer, which restarts on
    /// every state change.
    /// </summary>
    [SerializeField,Header("第一段階の攻撃間隔")]
    float m_AttackInterval_1 = 5.0f;

    /// <summary>
    /// Seconds Move_2 chases before switching to Attack_2, measured the same way.
    /// </summary>
    [SerializeField,Header("第二段階の攻撃間隔")]
    float m_AttackInterval_2 = 7.0f;

    /// <summary>
    /// Span over which FallBallStart schedules drops at 0.5 s steps; 4.0 gives drops at 0, 0.5, …,
    /// 4.0, nine in all.
    /// </summary>
    [SerializeField,Header("第二段階の攻撃に要する時間")]
    float m_AttackTime_2 = 4.0f;

    /// <summary>
    /// Seconds Idle_3 spends turning toward the girl before starting the Attack_3 swing sequence.
    /// </summary>
    [SerializeField,Header("第三段階の攻撃間隔")]
    float m_AttackInterval_3 = 3.0f;

    [SerializeField]
    private GameObject FrameBall;

    [SerializeField]
    private GameObject ErekiBall;

    [SerializeField]
    private GameObject BossMesh;

    [SerializeField]
    private GameObject ShockWave;

    [SerializeField]
    AudioClip AuraDisappearSE;

    [SerializeField]
    AudioClip CoreBreakSE;

    [SerializeField]
    AudioClip FloorStrikeSE;

    [SerializeField]
    AudioClip ShockWaveSE;

    [SerializeField]
    AudioClip Damage1Voice;

    [SerializeField]
    AudioClip Damage2Voice;

    [SerializeField]
    AudioClip DeathVoice;

    [SerializeField]
    AudioClip Attack1Voice;

    [SerializeField]
    AudioClip Attack2Voice;

    [SerializeField]
    AudioClip Attack3_1Voice;

    [SerializeField]
    AudioClip Attack3_2Voice;

    [SerializeField]
    AudioClip Attack3_3Voice;

    [SerializeField]
    AudioClip IdleVoice;

    [SerializeField]
    AudioClip ConvulsingVoice;

    [SerializeField]
    AudioClip RageVoice;

    /// <summary>
    /// Last frame's state; Update compares it with CurrentState so m_TriggerStateChange is true for
    /// exactly one frame per change.
    /// </summary>
    BossState m_BossState_Previous;


    // ボスが選んでいる現在のステート
    public BossState CurrentState { get; private set; }

    /// <summary>
    /// Set only by Knockdown_3's entry block; nothing here clears it.
    /// </summary>
    public bool IsDead { get; private set; }

    Animator m_Animator;
    NavMeshAgent m_Agent;

    /// <summary>
    /// Filled by name in Start; SetTagArmColliders and SetEnableArmColliders walk all four arm
    /// entries.
    /// </summary>
    GameObject[] Foot_Colliders = new GameObject[2];
    GameObject[] Arm_Colliders = new GameObject[4];

    GameObject Player;
    GameObject Girl;

    /// <summary>
    /// Aura on the hip, stopped in Start and played when Knockdown_2 begins or when Setting starts
    /// the boss in Idle_3.
    /// </summary>
    ParticleSystem m_Particle;

    Renderer BossEyeRenderer;

    GameObject WP_L;
    GameObject WP_R;
    GameObject WP_H;

    AudioSource m_SE;
    AudioSource m_Voice;

    bool m_TriggerStateChange;
    /// <summary>
    /// Vertical speed for Knockdown_2's Translate; only SwitchIsMoveDuringDown writes it, so it is
    /// 0 until that runs.
    /// </summary>
    float m_MoveSpeedDuringDown;
    float m_Timer = 0.0f;
    /// <summary>
    /// Swing counter for one Attack_3 sequence, reset to 0 on entry and raised up to 3.
    /// </summary>
    int m_Attack_3_Count = 0;

    // 上半身専用のレイヤーのインデックス
    int UpperBodyLayerIndex;
  


    // Use this for initialization
    void Start () {
        // Seeding with LastAttackDirection makes the first Update whose CurrentState differs count
        // as a change, so the starting state's entry block runs.
        m_BossState_Previous = BossState.LastAttackDirection;
        m_Animator = GetComponent<Animator>();
        m_Agent = GetComponent<NavMeshAgent>();

        Player = GameObject.FindGameObjectWithTag("Player");
        Girl = GameObject.FindGameObjectWithTag("Girl");

        Foot_Colliders[0] = GameObject.Find("Collider_Leg_L");
        Foot_Colliders[1] = GameObject.Find("Collider_Leg_R");

        Arm_Colliders[0] = GameObject.Find("Collider_Arm_L");
        Arm_Colliders[1] = GameObject.Find("Collider_Arm_R");
        Arm_Colliders[2] = GameObject.Find("Collider_ForeArm_L");
        Arm_Colliders[3] = GameObject.Find("Collider_ForeArm_R");

        // GameObject.Find only returns active objects, so these named objects must be active when
        // Start runs.
        m_Particle = GameObject.Find("BossAuraHip").GetComponent<ParticleSystem>();
        m_Particle.Stop();

        BossEyeRenderer = BossMesh.GetComponent<Renderer>();
        BossEyeRenderer.material.EnableKeyword("_EMISSION");

        WP_L = GameObject.Find("WeakPoint_L");
        WP_R = GameObject.Find("WeakPoint_R");
        WP_H = GameObject.Find("WeakPoint_H");

        // The head point starts untouchable; its collider is enabled only when Knockdown_2
        // finishes or Setting starts with both legs broken.
        WP_H.GetComponent<BoxCollider>().enabled = false;

        m_SE = transform.Find("Boss_SE").GetComponent<AudioSource>();
        m_Voice = transform.Find("Boss_Voice").GetComponent<AudioSource>();

        // Attack_3 reads swing progress from this layer instead of base layer 0.
        UpperBodyLayerIndex = m_Animator.GetLayerIndex("UpperBody");
        IsDead = false;
    }

    // 最初にどんな状態であるかを設定する
    public void Setting(BossCrystalState state)
    {
        // Only chooses the starting state; a value matched by no case leaves CurrentState
        // unchanged, and the follow-up effects come from SettingDetail.
        switch (state)
        {
            case BossCrystalState.NotBroken:
                // 変化後のステートを設定する
                CurrentState = BossState.Move_1;
                break;

            case BossCrystalState.LeftLegBreak:
                // Unity destroys the object at frame end, after which a reference to it compares
                // equal to null, the test Knockdown_1 uses to pick the remaining leg point.
                Destroy(GameObject.Find("WeakPoint_L"));
                CurrentState = BossState.Attack_2;
                break;

            case BossCrystalState.RightLegBreak:
                Destroy(GameObject.Find("WeakPoint_R"));
                CurrentState = BossState.Attack_2;
                break;

            case BossCrystalState.BothLegBreak:
                Destroy(GameObject.Find("WeakPoint_L"));
                Destroy(GameObject.Find("WeakPoint_R"));
                CurrentState = BossState.Idle_3;
                break;
        }

        StartCoroutine("SettingDetail");
    }

    // 間隔をおいて設定する
    IEnumerator SettingDetail()
    {
        // The fields used below (m_Animator, Player, m_Agent, WP_H, m_Particle) are assigned in
        // Start, which has to have run by the time these two frames pass.
        yield return null;
        yield return null;

        FindObjectOfType<FadeController>().IsFadeIn = true;

        // Move_1 needs nothing extra here; its entry block in Update covers it.
        switch (CurrentState)
        {
            case BossState.Attack_2:
                m_Animator.SetTrigger("Fall");
                // One BossDamageCounter per broken leg crystal, as CrystalBreak sends on each
                // break; the both-legs case sends two through SetPlayerSpeed.
                Player.SendMessage("BossDamageCounter");
                m_Agent.speed = 0.0f;
                StartCoroutine("FlashEye");
                VoicePlay(Attack2Voice);
                break;

            case BossState.Idle_3:
                m_Animator.SetTrigger("DownLoop");
                m_Animator.SetTrigger("None");
                WP_H.GetComponent<BoxCollider>().enabled = true;
                // The agent is disabled before the position is written so it stops steering the
                // transform.
                m_Agent.enabled = false;
                StartCoroutine("SetPlayerSpeed");
                transform.position = new Vector3(200.0f, -2.7f, 203.3f);
                m_Particle.transform.localPosition = new Vector3(0.0f, 2.544f, -0.3f);
                m_Particle.Play();
                break;
        }
    }

    // 時間差でプレイヤースピードを設定
    IEnumerator SetPlayerSpeed()
    {
        Player.SendMessage("BossDamageCounter");
        yield return null;
        yield return null;
        Player.SendMessage("BossDamageCounter");
    }

    void Update () {

        // The timer advances before the change check, so on a state's first frame it reads 0 and
        // each interval counts from that frame.
        m_Timer += Time.deltaTime;
        // A state set by this frame's handler, or by CrystalBreak via SendMessage, is seen as a
        // change only on the next Update: Move_1 sets Attack_1 in frame N, and Attack_1's entry
        // block runs in frame N+1.
        m_TriggerStateChange = CurrentState != m_BossState_Previous;
        m_BossState_Previous = CurrentState;

        if (m_TriggerStateChange)
        {
            m_Timer = 0.0f;
        }

        switch (CurrentState)
        {
            case BossState.Move_1:
                Move_1();
                break;

            case BossState.Attack_1:
                Attack_1();
                break;

            case BossState.Knockdown_1:
                Knockdown_1();
                break;

            case BossState.Move_2:
                Move_2();
                break;

            case BossState.Attack_2:
                Attack_2();
                break;

            case BossState.Knockdown_2:
                Knockdown_2();
                break;

            case BossState.Idle_3:
                Idle_3();
                break;

            case BossState.Attack_3:
                Attack_3();
                break;

            case BossState.Knockdown_3:
                Knockdown_3();
                break;

            case BossState.LastAttackDirection:
                LastAttackDirection();
                break;
        }
    }

    #region State_1

    /// <summary>
    /// Phase one: chases the girl's current position each frame and starts the Impact attack once
    /// m_Timer reaches m_AttackInterval_1.
    /// </summary>
    void Move_1()
    {
        // ステートが変わったとき一度だけ実行
        if (m_TriggerStateChange)
        {
            m_Agent.speed = m_MoveSpeed;
            SetTagFootColliders(true);
            SetTagArmColliders(false);
        }

        // 追跡
        m_Agent.destination = Girl.transform.position;

        // 打撃攻撃
        if (m_Timer >= m_AttackInterval_1)
        {
            CurrentState = BossState.Attack_1;
            m_Animator.SetTrigger("Impact");
        }
    }

    void Attack_1()
    {
        if (m_TriggerStateChange)
        {
            m_Agent.speed = 0.0f;
            SetTagArmColliders(true);
            StartCoroutine("FlashEye");
            VoicePlay(Attack1Voice);
        }


        var stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);

        // IsName covers the frames right after SetTrigger, when the previous clip may still be
        // current with normalizedTime past 1.
        if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName("Impact"))
        {
            CurrentState = BossState.Move_1;
            m_Animator.SetTrigger("Move");            
        }
    }

    /// <summary>
    /// Plays the floor strike sound and spawns eight FrameBalls at FrameBallPos, turned 0, 45, …,
    /// 315 degrees about Y so they leave in a ring.
    /// </summary>
    void AttackImpact()
    {
        m_SE.PlayOneShot(FloorStrikeSE);

        // 打撃エフェクト
        Vector3 pos = GameObject.Find("FrameBallPos").transform.position;
        for (int i = 0; i < 360; i += 45)
        {
            Instantiate(FrameBall, pos, Quaternion.Euler(0.0f, i, 0.0f));
        }
    }

    /// <summary>
    /// Entered when CrystalBreak finds three Crystal objects. The leg point still present (WP_L
    /// unless destroyed, else WP_R) is re-shielded and made untouchable for the knockdown, then
    /// re-enabled as Attack_2 begins.
    /// </summary>
    void Knockdown_1()
    {

        // ステートが変わったとき一度だけ実行
        if (m_TriggerStateChange)
        {
            m_Agent.speed = 0.0f;
            SetTagFootColliders(false);
            SetTagArmColliders(false);
            if (WP_L != null)
            {
                WP_L.GetComponent<BoxCollider>().enabled = false;
                WP_L.GetComponent<WeakPoint>().Protect();
            }
            else
            {
                WP_R.GetComponent<BoxCollider>().enabled = false;
                WP_R.GetComponent<WeakPoint>().Protect();
            }
        }

        var stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName("Knockdown"))
        {
            CurrentState = BossState.Attack_2;
            m_Animator.SetTrigger("Fall");
            if (WP_L != null)
            {
                WP_L.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                WP_R.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    #endregion

    #region State_2

    /// <summary>
    /// Phase two repeats Move_1's chase with m_AttackInterval_2 and the Fall attack.
    /// </summary>
    void Move_2()
    {
        // ステートが変わったとき一度だけ実行
        if (m_TriggerStateChange)
        {
            m_Agent.speed = m_MoveSpeed;
            SetTagFootColliders(true);
            SetTagArmColliders(false);
        }

        // 追跡
        m_Agent.destination = Girl.transform.position;

        // 打撃攻撃
        if (m_Timer >= m_AttackInterval_2)
        {
            CurrentState = BossState.Attack_2;
            m_Animator.SetTrigger("Fall");
        }
    }

    void Attack_2()
    {
        // ステートが変わったとき一度だけ実行
        if (m_TriggerStateChange)
        {
            m_Agent.speed = 0.0f;
            SetTagArmColliders(true);
            StartCoroutine("FlashEye");
            VoicePlay(Attack2Voice);
        }

        var stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName("Fall"))
        {
            CurrentState = BossState.Move_2;
            m_Animator.SetTrigger("Move");
        }
    }

    /// <summary>
    /// Queues every Invoke at once, one per 0.5 s step from 0 to m_AttackTime_2 inclusive, so
    /// changing the field mid-volley has no effect on it.
    /// </summary>
    void FallBallStart()
    {
        for (float i = 0.0f; i <= m_AttackTime_2; i += 0.5f)
        {
            Invoke("FallBall", i);
        }
    }

    void FallBall()
    {
        // Each drop starts 20 units above wherever the boss is when that Invoke fires.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 20.0f, transform.position.z);
        Instantiate(ErekiBall, pos, Quaternion.identity);
    }

    /// <summary>
    /// Entered when CrystalBreak finds two Crystal objects. With the agent off, Translate moves the
    /// boss along its local Y while the aura moves along its own local -Z at the same speed. When
    /// the Down clip ends the head point's collider is enabled and the state goes straight to
    /// Attack_3, skipping Idle_3.
    /// </summary>
    void Knockdown_2()
    {
        if (m_TriggerStateChange)
        {
            m_Agent.enabled = false;
            SetTagFootColliders(false);
            SetTagArmColliders(false);

            m_Particle.Play();
        }

        // 移動していく
        transform.Translate(new Vector3(0.0f, m_MoveSpeedDuringDown, 0.0f) * Time.deltaTime);
        m_Particle.transform.Translate(new Vector3(0.0f, 0.0f, -m_MoveSpeedDuringDown) * Time.deltaTime);

        var stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName("Down"))
        {
            CurrentState = BossState.Attack_3;
            m_Animator.SetTrigger("DownLoop");
            WP_H.GetComponent<BoxCollider>().enabled = true;
        }
    }

    void SwitchIsMoveDuringDown(float speed)
    {
        m_MoveSpeedDuringDown = speed;
    }
    #endregion

    #region State_3

    void Idle_3()
    {
        // ステートが変わったとき一度だけ実行
        if (m_TriggerStateChange)
        {
            SetTagArmColliders(false);
            // IdleVoice loops until the next VoicePlay call replaces it.
            VoicePlay(IdleVoice, true);
        }

        LookAtGirl();

        // 打撃攻撃
        if (m_Timer >= m_AttackInterval_3)
        {
            CurrentState = BossState.Attack_3;
        }
    }

    /// <summary>
    /// Four upper-body swings: m_Attack_3_Count is 0 during the first right, 1 during the first
    /// left, 2 during the second right and 3 during the second left, after which the state returns
    /// to Idle_3. Voices run Attack3_1, Attack3_2, Attack3_1, Attack3_3, and each swing restarts
    /// FlashEye.
    /// </summary>
    void Attack_3()
    {
        // ステートが変わったとき一度だけ実行
        if (m_TriggerStateChange)
        {
            SetTagArmColliders(true);
            m_Animator.SetTrigger("AttackRight");
            m_Attack_3_Count = 0;
            StartCoroutine("FlashEye");
            VoicePlay(Attack3_1Voice);
        }

        LookAtGirl();

        // An even count waits for a right swing to finish, an odd count for a left one.
        if (m_Attack_3_Count % 2 == 0)
        {
            var stateInfo = m_Animator.GetCurrentAnimatorStateInfo(UpperBodyLayerIndex);
            if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName("AttackRight"))
            {
                m_Animator.SetTrigger("AttackLeft");
                m_Attack_3_Count++;
                StartCoroutine("FlashEye");
                // The count is now 1 after the first right swing or 3 after the second.
                if (m_Attack_3_Count == 1)
                {
                    VoicePlay(Attack3_2Voice);
                }
                else
                {
                    VoicePlay(Attack3_3Voice);
                }
            }
        }
        else
        {
            var stateInfo = m_Animator.GetCurrentAnimatorStateInfo(UpperBodyLayerIndex);
            if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName("AttackLeft"))
            {
                // 3 means the second left swing just ended; otherwise the count goes from 1 to 2.
                if (m_Attack_3_Count == 3)
                {
                    CurrentState = BossState.Idle_3;
                    m_Animator.SetTrigger("None");
                }
                else
                {
                    m_Animator.SetTrigger("AttackRight");
                    m_Attack_3_Count++;
                    StartCoroutine("FlashEye");
                    VoicePlay(Attack3_1Voice);
                }
            }
        }

    }

    /// <summary>
    /// Places a ShockWave on the y = 0 plane under the boss, turned 45 degrees to the left of its
    /// facing; Attack_3_R turns it 45 degrees to the right.
    /// </summary>
    void Attack_3_L()
    {
        m_SE.PlayOneShot(ShockWaveSE);

        Vector3 pos = new Vector3(transform.position.x, 0.0f, transform.position.z);
        Quaternion rot = this.transform.rotation * Quaternion.Euler(0.0f, -45.0f, 0.0f);
        Instantiate(ShockWave, pos, rot);
    }

    void Attack_3_R()
    {
        m_SE.PlayOneShot(ShockWaveSE);

        Vector3 pos = new Vector3(transform.position.x, 0.0f, transform.position.z);
        Quaternion rot = this.transform.rotation * Quaternion.Euler(0.0f, 45.0f, 0.0f);
        Instantiate(ShockWave, pos, rot);
    }

    /// <summary>
    /// Entered when CrystalBreak finds one Crystal object.
    /// </summary>
    void Knockdown_3()
    {
        if(m_TriggerStateChange)
        {
            SetTagArmColliders(false);
            IsDead = true;
        }
    }

    /// <summary>
    /// Reached through ChangeStateLastAttackDirection, which WeakPoint sends when the player with
    /// ikActive touches the exposed head point; arm colliders are both retagged harmless and
    /// disabled.
    /// </summary>
    void LastAttackDirection()
    {
        if (m_TriggerStateChange)
        {
            m_Animator.SetTrigger("Convulsing");
            SetTagArmColliders(false);
            SetEnableArmColliders(false);
            VoicePlay(ConvulsingVoice,true);
        }
    }

    void ChangeStateLastAttackDirection()
    {
        CurrentState = BossState.LastAttackDirection;
    }

    void SetTriggerAttackRight()
    {
        m_Animator.SetTrigger("AttackRight_Demo");
    }

    void SetTriggerAttackLeft()
    {
        m_Animator.SetTrigger("AttackLeft_Demo");
    }

    void RageVoicePlay()
    {
        VoicePlay(RageVoice);
    }
    #endregion

    // クリスタルの破壊
    void CrystalBreak()
    {
        // The number of Crystal-tagged objects picks the outcome: 3 goes to Knockdown_1, 2 to
        // Knockdown_2, 1 to Knockdown_3 with the death voice; any other count plays only the
        // sound.
        m_SE.PlayOneShot(CoreBreakSE);

        var crystals = GameObject.FindGameObjectsWithTag("Crystal");

        switch(crystals.Length)
        {
            case 1:
                m_Animator.SetTrigger("None");
                m_Animator.SetTrigger("Dead");
                CurrentState = BossState.Knockdown_3;
                VoicePlay(DeathVoice);
                break;

            case 2:
                m_Animator.SetTrigger("Down");
                CurrentState = BossState.Knockdown_2;
                Player.SendMessage("BossDamageCounter");
                VoicePlay(Damage2Voice);
                GameObject.Find("DirectionCamera").SendMessage("DamageDirection");
                break;

            case 3:
                m_Animator.SetTrigger("Knockdown");
                CurrentState = BossState.Knockdown_1;
                Player.SendMessage("BossDamageCounter");
                VoicePlay(Damage1Voice);
                GameObject.Find("DirectionCamera").SendMessage("DamageDirection");
                break;
        }
    }

    void SetTagFootColliders(bool frag)
    {
    }

    /// <summary>
    /// Changes only the tag, to BossDamage when frag is true and BossNoDamage otherwise; the
    /// colliders stay enabled.
    /// </summary>
    void SetTagArmColliders(bool frag)
    {
        foreach (var armCollider in Arm_Colliders)
        {
            armCollider.tag = (frag) ? "BossDamage" : "BossNoDamage";
        }
    }

    void SetEnableArmColliders(bool frag)
    {
        foreach (var armCollider in Arm_Colliders)
        {
            armCollider.GetComponent<CapsuleCollider>().enabled = frag;
        }
    }

    /// <summary>
    /// Lowers red emission from 7.0 by 0.3 per frame while it is above 1.2: 20 frames, ending at
    /// 1.0, where it stays. The fade is per frame, so it runs faster at higher frame rates, and
    /// overlapping calls each write the colour.
    /// </summary>
    IEnumerator FlashEye()
    {
        float intensity = 7.0f;

        while(intensity > 1.2f)
        {
            intensity -= 0.3f;

            // 目を光らせる
            BossEyeRenderer.material.SetColor("_EmissionColor", new Color(1, 0, 0) * intensity);

            yield return null;
        }
    }

    // 女の子を見る
    void LookAtGirl()
    {
        Vector3 dir_Girl = Girl.transform.position - transform.position;
        // Zeroing Y keeps the turn about the vertical axis only.
        dir_Girl.y = 0.0f;
        Quaternion q = Quaternion.LookRotation(dir_Girl);
        // Covers 1% of the remaining angle per frame, so turn speed depends on frame rate.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, q, 0.01f);

    }

    void AuraDisappear()
    {
        m_SE.PlayOneShot(AuraDisappearSE);
    }

    // ボイスの再生
    void VoicePlay(AudioClip clip,bool loop = false)
    {
        // Stopping first means each call cuts off the previous voice, looping ones included.
        m_Voice.Stop();
        m_Voice.clip = clip;
        m_Voice.loop = loop;
        m_Voice.Play();
    }
}
