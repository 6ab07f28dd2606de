/*
 * Controls the tutorial hero through two state machines that share fields. Update runs frame logic
 * by m_PlayerState: reading input, holding the girl's hand, dying, pushing or being knocked down.
 * FixedUpdate sets the Rigidbody velocity by m_PlayerMoveState. Frame states switch the move
 * state: Dead sets DEATH, and Down sets DOWN and later MOVE. Input read in Move is consumed by
 * MoveProcess. A pause flag overrides both loops by zeroing velocity and freezing the body, and
 * enemy contact either kills a free hero or makes one holding hands let go and fall.
 */
using UnityEngine;

public class Player_Tutorial : MonoBehaviour
{
    enum BossisState
    {
        NODAMAGE,
        DAMAGE1,
        DAMAGE2
    }

    public enum PlayerState
    {
        IDLE,
        PLAY,
        DEAD,
        WATER,
        PUSH,
        DOWN,
        GIRLHELP
    }

    public enum PlayerMoveState_T
    {
        IDLE,
        MOVE,
        DOWN,
        DEATH,
        WATER_NOMOVE,
        NR_GIRLHELP
    }

    public enum PlayerPauseTutorial
    {
        PAUSENOW,
        NOPAUSE
    }

    enum KeepHandState
    {
        KEEP,
        NOKEEP
    }

    /// <summary>
    /// True while the hero holds the girl's hand. It slows movement input, pins the right hand by
    /// IK and changes how enemy contact is handled. In this class it is set by the hold-hand input
    /// and cleared only by enemy contact.
    /// </summary>
    public bool ikActive;
    
    private bool playerhandkeep;

    public bool handChack;
    public bool playerRunChack;
    private bool deathCheck;
    public bool enemyVisible;
    public bool pushAction;

    private float waterAnimationCounter;
    private float handShakeEffectCounter;
    private float deathEffectCounter;
    public float downCounter;
    private float downEndCounter;

    //KeepHand
    /// <summary>
    /// プレイヤーと女の子の距離
    /// </summary>
    [Tooltip("プレイヤーと女の子の距離")]
    public float distance;

    /// <summary>
    /// Written by Move in Update and read by MoveProcess and DownTwo in FixedUpdate, so these
    /// values carry across the two loops. While Move does not run, they keep their last values.
    /// </summary>
    private float moveX;
    private float moveZ;
    private float L_stickX;
    private float L_stickY;

    [Header("手を繋いでいるときの移動速度")]
    public float keepSpeed = 0.9f;
    [Header("手を繋いでいないときの移動速度")]
    public float nokeepSpeed = 1.1f;

    //IdleState
    [Header("移動するときに回転する速さ")]
    [SerializeField] private float quaternionSpeed = 0.2f;

    /// <summary>
    /// Passed to PlayerGravity each frame; the resulting global gravity sits just above -50.
    /// </summary>
    private float gravitydown = -50f;


    //MoveState
    [Header("通常時の移動速度")]
    public float moveSpeed = 2.5f;

    [Header("ボスが軽傷状態時の移動速度")]
    public float moveSpeed_2 = 1.5f;

    [Header("ボスが重傷状態時の移動速度")]
    public float moveSpeed_3 = 1.2f;

    /// <summary>
    /// 敵が実体化してる時間
    /// </summary>
    [Tooltip("敵が実体化してる時間")]
    [Space(10)]

    public float visibleCounter;
    public float noworkCounter;

    //　上る時に使う変数
    [Space(10)]
    [Header("坂を上る時に使う変数")]
    /// <summary>
    /// レイを飛ばす距離
    /// </summary>
    [Tooltip("レイを飛ばす距離")]
    [SerializeField] private float stepDistance = 0.5f;
    /// <summary>
    /// 上れる角度
    /// </summary>
    [Tooltip("上れる角度")]
    [SerializeField] private float slopeLimit = 65;
    /// <summary>
    /// 上れる段差の位置から飛ばすレイ
    /// </summary>
    [Tooltip("上れる段差の位置から飛ばすレイ")]
    [SerializeField] private float slopeDistance = 1;
    /// <summary>
    /// Raised by BossDamageCounter. Move2 maps 0, 1 and 2 to the three speeds, and any higher count
    /// back to moveSpeed, so a count of 3 walks at 2.5 again.
    /// </summary>
    private int bossdamagecounter = 0;
    private float headDistance = 2;


    /// <summary>
    /// Zero vector assigned wherever the body must stop.
    /// </summary>
    Vector3 startVelocity = new Vector3(0, 0, 0);
    Vector3 velocity;
    Vector3 m_Velocity;
    Vector3 m_Forward;
    Vector3 m_Prevforward;
    Vector3 m_PlayerPos;
    Vector3 m_GirlPos;
    Vector3 m_Input;
    [Space(10)]
    public Vector3 dir;

    public bool _PlayerHandKeep
    {
        // Reports ikActive, not playerhandkeep.
        get { return ikActive; }
    }

    public bool _PlayerDeathCheck
    {
        get { return deathCheck; }
    }

    public Quaternion resetRotation;
    Transform t_PlayerCamera;

    [Header("何も入れなくていい")]
    public Transform RPCamera;
    Transform m_SlopeRayPoint;
    Transform m_headRayPoint;

    GameObject m_Player;
    GameObject m_Girl;

    [Header("エフェクト関連")]
    [Header("Rainは何も入れなくていい")]
    public GameObject m_Rain;
    [SerializeField] GameObject m_HandShakeEffect;
    [SerializeField] GameObject m_DeathEffect;

    Rigidbody m_Rigidbody;
    public PlayerState m_PlayerState;
    public PlayerMoveState_T m_PlayerMoveState;
    BossisState m_BossisState;
    public PlayerPauseTutorial m_PlayerPause;
    KeepHandState m_KeepHandState;

    ParticleSystem m_ParticleSystem;

    [Header("サウンド関連")]

    public AudioClip sound01;
    public AudioClip sound02;

    AudioSource m_AudioSource;

    PlayerCamera m_PlayerCamera;
    PlayerBullet playerBullet;
    Enemy m_Enemy;
    EnemyManager m_EnemyManager;
    InputManager m_InputManager;
    Boss m_Boss;
    TutorialFade m_TutorialFade;
    TutorialManager m_TutorialManager;
    PlayerSound m_PlayerSound;

    RaycastHit slopeHit;
    RaycastHit headHit;

    [Header("IK,なにも入れなくていい")]
    public Animator m_Animator;
    [Header("女の子のLeftHandsを入れる")]
    public Transform m_RightHand;

    Animation m_Animation;

    // Start is called before the first frame update
    void Start()
    {
        // The Inspector's rain may be left empty.
        if (m_Rain != null)
            m_Rain.SetActive(true);

        //各オブジェクトの取得
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_Girl = GameObject.FindGameObjectWithTag("Girl");
        // Replaces the Inspector reference after that one was activated above, so later reads of
        // m_Rain see the object named RainManager.
        m_Rain = GameObject.Find("RainManager");
        RPCamera = transform.Find("ResetCameraPosition");
        t_PlayerCamera = transform.Find("PlayerCamera");
        m_SlopeRayPoint = transform.Find("SlopeRayPoint");
        m_headRayPoint = transform.Find("HeadRayPoint");

        //StateMachin
        m_PlayerState = PlayerState.PLAY;
        // Starts in play, with both machines in their moving states, hand free and unpaused.
        m_PlayerMoveState = PlayerMoveState_T.MOVE;
        m_KeepHandState = KeepHandState.NOKEEP;
        m_BossisState = BossisState.NODAMAGE;
        m_PlayerPause = PlayerPauseTutorial.NOPAUSE;

        //GetComponent
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Animator = GetComponent<Animator>();

        //HomeInstance
        m_PlayerCamera = FindObjectOfType<PlayerCamera>();
        playerBullet = FindObjectOfType<PlayerBullet>();
        m_Enemy = FindObjectOfType<Enemy>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        m_Boss = FindObjectOfType<Boss>();
        m_TutorialFade = FindObjectOfType<TutorialFade>();
        m_TutorialManager = FindObjectOfType<TutorialManager>();
        m_PlayerSound = FindObjectOfType<PlayerSound>();

        m_AudioSource = GetComponent<AudioSource>();
        m_Animation = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        // Writes the global Physics.gravity, so every rigidbody in the scene gets it, not only
        // this one.
        PlayerGravity(gravitydown);

        // Cached for Move's hand distance and for the spawn points of the effects in Dead and
        // Move.
        m_PlayerPos = m_Player.transform.position;
        m_GirlPos = m_Girl.transform.position;

        switch (m_PlayerPause)
        {
            // Pause zeroes velocity and freezes position and rotation; unpausing restores only the
            // rotation freeze.
            case PlayerPauseTutorial.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;
                CustomRigidFreese();
                break;
            case PlayerPauseTutorial.NOPAUSE:
                DefaultRigidFreese();
                switch (m_PlayerState)
                {
                    case PlayerState.IDLE:
                        Idle();
                        break;
                    case PlayerState.PLAY:
                        Move();
                        break;

                    case PlayerState.DEAD:
                        Dead();
                        break;
                    case PlayerState.WATER:
                        playerBullet.Water();
                        break;
                    case PlayerState.PUSH:
                        Push();
                        break;
                    case PlayerState.DOWN:
                        Down();
                        break;
                    case PlayerState.GIRLHELP:
                        GirlHelp();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Velocity is set here in the physics step by the move state, which the frame states in Update
    /// switch.
    /// </summary>
    private void FixedUpdate()
    {
        switch (m_PlayerPause)
        {
            case PlayerPauseTutorial.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;
                CustomRigidFreese();
                break;
            case PlayerPauseTutorial.NOPAUSE:
                DefaultRigidFreese();
                switch (m_PlayerMoveState)
                {
                    case PlayerMoveState_T.IDLE:
                        Idle();
                        break;
                    case PlayerMoveState_T.MOVE:
                        Move2();
                        break;
                    case PlayerMoveState_T.DOWN:
                        DownTwo();
                        break;
                    case PlayerMoveState_T.DEATH:
                        Death();
                        break;
                    case PlayerMoveState_T.WATER_NOMOVE:
                        Water_NoMove();
                        break;
                    case PlayerMoveState_T.NR_GIRLHELP:
                        N_GirlHelp();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// 何も入力がない時の処理
    /// </summary>
    void Idle()
    {
        m_Rigidbody.velocity = startVelocity;
    }

    void Move2()
    {
        // Requests IDLE for the next step, but MoveProcess still runs in this one.
        if (m_TutorialManager.isTutorial)
        {
            m_PlayerMoveState = PlayerMoveState_T.IDLE;
        }

        // noworkCounter grows in Move, so NoWork clears once Move has run at least once.
        if (noworkCounter >= 0.1f)
        {
            m_Animator.SetBool("NoWork", false);
        }

        // Stores the current facing as resetRotation while the camera's slerpCounter is at or
        // below zero.
        if (m_PlayerCamera.slerpCounter <= 0f)
        {
            resetRotation = Quaternion.LookRotation(transform.forward, transform.up);
        }

        switch (bossdamagecounter)
        {
            case 0:
                MoveProcess(moveSpeed);
                break;
            case 1:
                MoveProcess(moveSpeed_2);
                break;
            case 2:
                MoveProcess(moveSpeed_3);
                break;
            default:
                MoveProcess(moveSpeed);
                break;
        }
    }


    /// <summary>
    /// 移動処理
    /// </summary>
    void Move()
    {
        if (m_TutorialManager.isTutorial)
        {
            m_PlayerState = PlayerState.IDLE;
        }

        // Grows by 0.1 per frame with no time scaling.
        noworkCounter += 0.1f;

        //手を繋いでいるか否かで処理
        switch (m_KeepHandState)
        {
            case KeepHandState.KEEP:
                break;
            case KeepHandState.NOKEEP:
                break;
        }
        // Water gun and enemy visibility are updated only while the hero is in PLAY.
        playerBullet.WaterGun();
        EnemysState();
        playerBullet.waterCounter = 0f;
        // Clearing the knock-down counters here lets each later knock-down start from zero.
        downCounter = 0f;
        downEndCounter = 0;

        m_Animator.SetBool("Release", false);


        //手を繋ぐ距離
        distance = Vector3.Distance(new Vector3(m_GirlPos.x, 0, m_GirlPos.z), new Vector3(m_PlayerPos.x, 0, m_PlayerPos.z));

        //移動速度
        moveX = Input.GetAxis("Horizontal");
        moveZ = Input.GetAxis("Vertical");
        L_stickX = Input.GetAxis("LeftStickX");
        L_stickY = Input.GetAxis("LeftStickY");

        //手を繋ぐ状態への移行
        if (((Input.GetKeyDown(KeyCode.F) && distance <= 1.5f) && !m_EnemyManager.DraggingGirl) ||
            (Input.GetButtonDown("ButtonB") && distance <= 1.5f && !m_EnemyManager.DraggingGirl))
        {
            // Needs F or ButtonB within 1.5 units while no enemy drags the girl. It only sets
            // ikActive to true; letting go happens elsewhere.
            SoundMgr.GetInstance().PlaySE(SENumbers.CONNECTHAND, false);
            ikActive = true;
            handChack = !handChack;
            playerhandkeep = !playerhandkeep;
        }

        // handChack is set here from distance alone, which ignores height: a player at (0,0,0) and
        // a girl at (1,3,1) give √2 ≈ 1.41, close enough to hold hands.
        if (distance <= 1.5f)
        {
            handChack = true;
        }
        else
        {
            handChack = false;
        }

        // Pushing needs a closer range, 1 unit, and works only from the R key.
        if (Input.GetKeyDown(KeyCode.R) && distance <= 1f)
        {
            m_PlayerState = PlayerState.PUSH;
        }

        //手を繋いでいる場合の処理
        if (ikActive)
        {
            handShakeEffectCounter += 0.1f;
            // The held speed scales input before MoveProcess multiplies by the walk speed. At full
            // stick that gives 0.9 × 2.5 = 2.25 units per second, or 0.9 × 1.5 = 1.35 after one
            // boss hit.
            moveX *= keepSpeed;
            moveZ *= keepSpeed;
            L_stickX *= keepSpeed;
            L_stickY *= keepSpeed;

            // The counter goes 0 → 0.1 on the first held frame and past 0.1 after that, so the
            // sound and effect play once per hold.
            if (handShakeEffectCounter <= 0.1f)
            {
                m_AudioSource.PlayOneShot(sound01);
                Instantiate(m_HandShakeEffect, m_PlayerPos + new Vector3(0.0f, 0.1f, 0.0f), transform.rotation);
            }
        }
        else//手を繋いでいない場合
        {
            moveZ *= nokeepSpeed;
            moveX *= nokeepSpeed;
            L_stickX *= nokeepSpeed;
            L_stickY *= nokeepSpeed;
            handShakeEffectCounter = 0.0f;
        }

        //入力されたキーの方向に移動させる
        // Only the ground-plane velocity turns the hero, so falling or climbing does not tilt him.
        if (Vector3.Scale(m_Rigidbody.velocity, new Vector3(1, 0, 1)).magnitude > 0.1f)
        {
            m_Rigidbody.rotation =
            Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Vector3.Scale(m_Rigidbody.velocity, new Vector3(1, 0, 1))), quaternionSpeed);
        }

        //WalkとRunの処理
        if (m_Rigidbody.velocity.magnitude >= 0.1f)
        {
            // The full magnitude includes vertical speed, so falling also feeds Walk_Run.
            m_Animator.SetFloat("Walk_Run", m_Rigidbody.velocity.magnitude);
            playerRunChack = true;
        }
        if (m_Rigidbody.velocity.magnitude < 0.1f)
        {
            m_Animator.SetFloat("Walk_Run", 0.0f);
            playerRunChack = false;
        }
    }


    /// <summary>
    /// 女の子と手を繋ぐとき
    /// </summary>
    void GirlHelp()
    {
        // Only stops the body, the same as the GIRLHELP move state.
        N_GirlHelp();
    }

    /// <summary>
    /// 死亡時
    /// </summary>
    void Dead()
    {
        // Switching the move state to DEATH holds the body still in FixedUpdate, and the camera
        // stops too.
        m_PlayerMoveState = PlayerMoveState_T.DEATH;
        m_PlayerCamera.m_CameraState = CameraState.STOP;

        if (deathCheck)
        {
            //子供が一緒にいるときのエフェクト
            deathEffectCounter += 0.1f;
            // deathEffectCounter gains 0.1 per frame with no time scaling. The one-step-wide
            // window is therefore reached around the 200th frame after death, when the player
            // object is hidden and the death effect spawns.
            if (deathEffectCounter >= 19.9f && deathEffectCounter <= 20.0f)
            {
                m_Player.SetActive(false);
                Instantiate(m_DeathEffect, m_PlayerPos, transform.rotation);
            }
        }
    }

    /// <summary>
    /// 押す時
    /// </summary>
    void Push()
    {
        m_Animator.SetBool("Help", true);
        // m_Enemy is the first Enemy found at Start. Pushing lasts only while that enemy is being
        // dragged.
        if (m_Enemy.moveState != MoveState.Drag)
        {
            m_Animator.SetBool("Help", false);
            m_PlayerState = PlayerState.PLAY;
        }
    }

    /// <summary>
    /// 女の子に触れてなかったの処理
    /// </summary>
    void Down()
    {
        m_PlayerMoveState = PlayerMoveState_T.DOWN;

        // Grows by 0.1 per second, so 0.1 is reached at about 1 s and 0.41 at about 4.1 s. Each
        // clip starts on the frame its mark is passed.
        downCounter += 0.1f * Time.deltaTime;

        if (downCounter >= 0.1f && downCounter - 0.1f * Time.deltaTime < 0.1f)
        {
            // PlayerSound's sounds array must hold at least two clips for these two cues.
            m_AudioSource.clip = m_PlayerSound.sounds[0];
            m_AudioSource.Play();
        }
        if (downCounter >= 0.2f && downCounter - 0.1f * Time.deltaTime < 0.2f)
        {
            m_Animator.SetBool("Release", false);
            m_AudioSource.clip = m_PlayerSound.sounds[1];
            m_AudioSource.Play();
        }
        if (downCounter >= 0.4f)
        {
            m_Animator.SetFloat("Walk_Run", 0f);
        }
        // After about 4.1 s both machines return to moving, and the next Move resets the counters.
        if (downCounter >= 0.41f)
        {
            m_PlayerMoveState = PlayerMoveState_T.MOVE;
            m_PlayerState = PlayerState.PLAY;
            m_AudioSource.Stop();
        }
    }

    /// <summary>
    /// 手離した後の処理
    /// </summary>
    void DownTwo()
    {
        m_Rigidbody.velocity = startVelocity;
        downEndCounter += 0.1f * Time.deltaTime;
        var forward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
        Vector3 leftstick = forward * L_stickY + Camera.main.transform.right * L_stickX;
        // Velocity was zeroed just above, so the added term is (0, 2, 0). The hero is pushed
        // against the last stick direction and upward, using stick values from the last Move
        // frame, since Move does not run in DOWN.
        m_Rigidbody.velocity = -leftstick + new Vector3(m_Rigidbody.velocity.x, 2f, 0f);

        // downEndCounter gains 0.1 per second, so the push lasts about 0.5 s. The hero then stays
        // still until Down returns to MOVE at about 4.1 s.
        if (downEndCounter >= 0.05f)
        {
            m_Rigidbody.velocity = startVelocity;
        }
    }

    /// <summary>
    /// 動かない時
    /// </summary>
    void Death()
    {
        m_Rigidbody.velocity = startVelocity;
    }

    void Water_NoMove()
    {
        m_Rigidbody.velocity = startVelocity;
    }

    void N_GirlHelp()
    {
        m_Rigidbody.velocity = startVelocity;
    }

    /// <summary>
    /// Each call moves Move2 one step down the speed list until the count passes 2.
    /// </summary>
    public void BossDamageCounter()
    {
        bossdamagecounter++;
    }


    /// <summary>
    /// 衝突したときの処理
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter(Collision collision)
    {
        // Only a free-handed hero in PLAY or WATER dies. A hero holding hands is released and
        // knocked down instead. While enemyVisible is set, a held-hand contact does nothing.
        if ((collision.gameObject.tag == "Enemy" && (!ikActive && m_PlayerState == PlayerState.PLAY)) ||
            (collision.gameObject.tag == "Enemy" && (!ikActive && m_PlayerState == PlayerState.WATER)))
        {
            m_Animator.SetBool("Death", true);
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;
            m_PlayerState = PlayerState.DEAD;
        }
        if (collision.gameObject.tag == "Enemy" && ikActive && !enemyVisible)
        {
            m_Animator.SetBool("Release", true);
            ikActive = false;
            m_PlayerState = PlayerState.DOWN;
        }
    }

    /// <summary>
    /// Same reaction for callers without a collision, but death applies only in PLAY and release
    /// ignores enemyVisible. The two branches exclude each other through ikActive, which the first
    /// does not change.
    /// </summary>
    public void CollideReact()
    {
        if ((!ikActive && m_PlayerState == PlayerState.PLAY))
        {
            m_Animator.SetBool("Death", true);
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;
            m_PlayerState = PlayerState.DEAD;
        }
        if (ikActive)
        {
            m_Animator.SetBool("Release", true);
            ikActive = false;
            m_PlayerState = PlayerState.DOWN;
        }
    }

    private void EnemysState()
    {
        // visibleCounter gains 0.1 per second of PLAY frames, so enemyVisible clears after about
        // 10 s.
        if (enemyVisible)
        {
            visibleCounter += 0.1f * Time.deltaTime;
            if (visibleCounter >= 1f)
            {
                enemyVisible = false;
                visibleCounter = 0f;
            }
        }
    }

    void MoveProcess(float speed_)
    {
        // speed_ is in units per second: the physics step applies the time.
        // Camera forward flattened to XZ, so tilting the camera does not make the hero walk into
        // the ground or the air.
        var forward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
        Vector3 leftstick = forward * L_stickY + Camera.main.transform.right * L_stickX;
        Vector3 moveInput = forward * moveZ + Camera.main.transform.right * moveX;
        // Either input moves and turns the hero: an idle one takes the other's direction.
        if (leftstick == Vector3.zero) leftstick = moveInput;
        if (moveInput == Vector3.zero) moveInput = leftstick;

        //坂を登るコード
        if (Physics.Linecast(m_SlopeRayPoint.position, m_SlopeRayPoint.position + (m_SlopeRayPoint.forward * stepDistance), out slopeHit, LayerMask.GetMask("Terrain")))//視線向きに坂があるか判定
        {
            //坂の角度が許容内の時、または許容外でも足元の前方に段差がない時
            if (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) <= slopeLimit ||
                (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) > slopeLimit &&
                !Physics.Linecast(m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0), m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0) + (m_Rigidbody.transform.forward * slopeDistance), LayerMask.GetMask("Terrain"))))
            {
                // Lines of headDistance from the head. The head check passes only when all three
                // hit Terrain.
                if (Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + (m_headRayPoint.forward * headDistance), out headHit, LayerMask.GetMask("Terrain")) &&
                    Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + (m_headRayPoint.right * headDistance), out headHit, LayerMask.GetMask("Terrain")) &&
                    Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + (-m_headRayPoint.right * headDistance), out headHit, LayerMask.GetMask("Terrain")))
                {
                    m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                    m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                }
                else
                {
                    // The +0.3 survives the next line, which rereads velocity.y: a vertical speed
                    // of -1 becomes -0.7. This lifts the hero each physics step while any head
                    // line misses.
                    m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y + 0.3f, 0);

                    m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                }
            }
            //それ以外の時
            else
            {
                // Steep face with terrain right ahead of the feet: here the current vertical speed
                // is not carried over.
                m_Rigidbody.velocity = leftstick * speed_;
                m_Rigidbody.velocity = moveInput * speed_;
            }
        }
        else
        {
            // No terrain ahead: the horizontal speed comes from input, and the vertical speed is
            // left to gravity.
            m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
            m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
        }

        // An idle input has taken the other's direction above, so LookRotation gets no zero
        // vector.
        if (leftstick != Vector3.zero || moveInput != Vector3.zero)
        {
            // quaternionSpeed × deltaTime is the fraction turned per step: 0.2 × 0.02 = 0.004 with
            // a 0.02 s physics step, far slower than the 0.2 per frame used in Move.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(leftstick), quaternionSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveInput), quaternionSpeed * Time.deltaTime);
        }

        //レイのデバック
        Debug.DrawLine(m_SlopeRayPoint.position, (m_SlopeRayPoint.position + (m_SlopeRayPoint.forward * stepDistance)), Color.red, 0, true);

        //上面のレイのデバック
        Debug.DrawLine(m_headRayPoint.position, (m_headRayPoint.position + (m_headRayPoint.forward * headDistance)), Color.red, 0, true);
        Debug.DrawLine(m_headRayPoint.position, (m_headRayPoint.position + (m_headRayPoint.right * headDistance)), Color.red, 0, true);
        Debug.DrawLine(m_headRayPoint.position, (m_headRayPoint.position + (-m_headRayPoint.right * headDistance)), Color.red, 0, true);
    }

    void DefaultRigidFreese()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
    }
    void CustomRigidFreese()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    /// <summary>
    /// 自分でプレイヤにかかる重力を操る
    /// </summary>
    /// <param name="down"></param>
    private void PlayerGravity(float down)
    {
        // With down at -50 this gives -50 + Δt/50; for Δt = 0.02 the gravity is -49.9996.
        down -= Time.deltaTime / down;
        Physics.gravity = new Vector3(0, down, 0);
    }

    void OnAnimatorIK()
    {
        // The right hand is held on m_RightHand only while hands are held. With ikActive false,
        // the animation plays unchanged.
        if (ikActive)
        {
            if (!m_Animator) { return; }
            if (m_RightHand != null)
            {
                m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_RightHand.rotation);
            }
        }
    }
}
