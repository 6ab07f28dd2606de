/*
 * Drives a player character with two state machines: Update runs m_PlayerState, which reads
 * keyboard and stick input, toggles holding hands with the girl, and switches between play, death,
 * down, push and water states, while FixedUpdate runs m_PlayerMoveState, which writes the
 * Rigidbody velocity. Move stores the input axes in fields during Update, and Move2 turns them
 * into velocity through MoveProcess in the physics step, so the input is refreshed only while the
 * player is in PLAY. Contact with Enemy-tagged objects, or a call to CollideReact from another
 * script, can kill the player or make it let go of the girl and fall down. A pause value is
 * checked first in both loops; it stops motion and freezes the body.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Expects a Rigidbody, Animator, AudioSource and Animation on the same object; Start fetches all
/// of them with GetComponent.
/// </summary>
public class Player_Demo : MonoBehaviour
{
   /// <summary>プレイヤーステート </summary>
    public enum PlayerState
    {
        /// <summary>
        /// Update calls one handler for each value; WATER runs PlayerBullet.Water instead of a
        /// method of this class.
        /// </summary>
        IDLE,
        PLAY,
        DEAD,
        WATER,
        PUSH,
        DOWN,
        GIRLHELP,
    }

    /// <summary>プレイヤー移動ステート </summary>
    public enum PlayerMoveState
    {
        /// <summary>何もできないモーフ</summary>
        IDLE,
        /// <summary>動けるモード</summary>
        MOVE,
        /// <summary>横転しているようなモーフ</summary>
        DOWN,
        /// <summary>
        /// Dead sets this value; in this mode FixedUpdate only zeroes the velocity.
        /// </summary>
        DEATH,
        /// <summary>移動不可モード</summary>
        WATER_NOMOVE,
        /// <summary>小学生に助けてもらうモード</summary>
        NR_GIRLHELP,
    }

    /// <summary>ボスの状態 </summary>
    private enum BossisState
    {
        /// <summary>ノーダメージ </summary>
        NODAMAGE,
        /// <summary>軽傷 </summary>
        DAMAGE1,
        /// <summary>重傷 </summary>
        DAMAGE2,
    }

    /// <summary>かまってる時のどっちの手を握ってるか</summary>
    private enum KeepHandState
    {
        /// <summary>
        /// m_KeepHandState is set to NOKEEP in Start and never changed in this class, and both
        /// cases of its switch in Move are empty.
        /// </summary>
        KEEP,
        NOKEEP,
    }

    /// <summary>その他:ポーズ状態 </summary>
    public enum PlayerDemoPause 
    {
      /// <summary>
      /// While PAUSENOW, Update and FixedUpdate both zero the velocity and freeze position and
      /// rotation, and no state handler runs.
      /// </summary>
      PAUSENOW,
      NOPAUSE,
    }

    #region Declaration

    //　女の子と手を繋いでいるかどうか（IK）
    public bool ikActive = false;
    //　手を繋いでるかどうかを制御するbool
    private bool playerhandkeep = false;
    //　触ってはいけない壁に触れた時にリスポーンするやつのcheck
    private bool handChack = false;
    /// <summary>
    /// True while the Rigidbody speed is at least 0.1; Move updates it every frame in PLAY.
    /// </summary>
    public bool playerRunChack = false;
    /// <summary>
    /// Every death path sets this to true and nothing here resets it; Dead uses it to start the
    /// effect timer, and _PlayerDeathCheck exposes it.
    /// </summary>
    private bool deathCheck = false;
    //　手を離した時の浮いてるやつが実体化してるかどうか
    public bool enemyVisible = false;

    /// <summary>
    /// OnAnimatorIK checks this together with ikActive; nothing in this class sets it.
    /// </summary>
    public bool pushAction = false;

    private float waterAnimationCounter = 0;
    /// <summary>
    /// Grows by 0.1 on each Move call while holding hands and goes back to 0 when the hands are
    /// apart.
    /// </summary>
    private float handShakeEffectCounter = 0;
    /// <summary>
    /// Counts Update frames in DEAD after deathCheck is set, in steps of 0.1.
    /// </summary>
    private float deathEffectCounter = 0;
    /// <summary>
    /// Move resets this to 0 and Down counts it up; reaching 16 ends the down state.
    /// </summary>
    public float downCounter = 0;
    /// <summary>
    /// Move resets this to 0 and DownTwo counts it up each physics step; at 4 the upward push
    /// stops.
    /// </summary>
    private float downEndCounter = 0;
    /// <summary>
    /// Move measures this on the ground plane only, so any height difference between the two is
    /// ignored.
    /// </summary>
    [Tooltip("プレイヤーと女の子の距離")]
    public float distance;
    //　プレイヤーの左右の動き
    private float moveX;
    //　プレイヤーの奥行き
    private float moveZ;
    //　プレイヤーの左右の動き
    private float L_stickX;
    //　プレイヤーの奥行き
    private float L_stickY;
    [Space(10)]
    [Tooltip("敵が実体化してる時間")]
    public float visibleCounter = 0;
    //　操作している間に増えるカウンター
    public float noworkCounter = 0;
    /// <summary>
    /// Raised by BossDamageCounter; Move2 uses it to choose the movement speed.
    /// </summary>
    private int bossdamagecounter = 0;
    private Vector3 velocity;
    private Vector3 m_Velocity;
    private Vector3 m_Forward;
    private Vector3 m_Prevforward;
    /// <summary>
    /// Copied from m_Player at the start of every Update; Dead spawns the death effect at this
    /// position.
    /// </summary>
    private Vector3 m_PlayerPos;
    private Vector3 m_GirlPos;
    private Vector3 m_Input;
    [Space(10)]
    //　移動手段のVector3の化け物（入れ物）
    public Vector3 dir = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Stays the zero vector; code assigns it to the velocity whenever the body must stop.
    /// </summary>
    private Vector3 startVelocity = new Vector3(0f, 0f, 0f);
    //　移動しているときに動いていた角度に戻すやつ
    public Quaternion resetRotation = new Quaternion();
    private Transform t_PlayerCamera;
    [Header("何も入れなくていい")]
    public Transform RPCamera;
    /// <summary>
    /// Start finds this and m_headRayPoint as children by name; MoveProcess casts its step line and
    /// its three head lines from them.
    /// </summary>
    private Transform m_SlopeRayPoint;
    private Transform m_headRayPoint;
    // 何も入れなくていい
    private GameObject m_Player;
    // 女の子のToIKalGirl。何も入れなくていい。
    private GameObject m_Girl;
    [Header("エフェクト関連")]
    [Header("Rainは何も入れなくていい")]
    public GameObject m_Rain;
    //　手を離したときに出るエフェクトを入れる
    [SerializeField]
    private GameObject m_HandShakeEffect;
    //　触ると死ぬ
    [SerializeField]
    private GameObject m_DeathEffect;

    private Rigidbody m_Rigidbody;
    //　プレイヤーの状態は何なのか
    public  PlayerState m_PlayerState;
    //　プレイヤーが動ける状態かどうか
    public  PlayerMoveState m_PlayerMoveState;
    //　ボスの状態はどーなってるのか
    private BossisState m_BossisState;
    //　両手を繋いでるのか片手を離しているのか
    private KeepHandState m_KeepHandState;
    //　演出の時に一時停止するための
    public PlayerDemoPause m_PlayerDemoPause;
    //　ほぼ使ってないかも
    private ParticleSystem m_ParticleSystem;

    // 坂を上る時に使う変数-----------------------------
    private RaycastHit slopeHit;
    /// <summary>
    /// Each of the three head linecasts writes to this in turn; only their true or false results
    /// are used.
    /// </summary>
    private RaycastHit headHit;
    // レイを飛ばす距離
    [Space(10)]
    [Header("坂を上る時に使う変数")]
    [Tooltip("レイを飛ばす距離")]
    [SerializeField]
    private float stepDistance = 0.5f;
    // 上れる角度
    [Tooltip("上れる角度")]
    [SerializeField]
    private float slopeLimit = 65;
    // 上れる段差の位置から飛ばすレイ
    [Tooltip("上れる段差の位置から飛ばすレイ")]
    [SerializeField]
    private float slopeDistance = 1;

    /// <summary>
    /// Length of each of the three head linecasts in MoveProcess.
    /// </summary>
    private float headDistance = 2;

    //　プレイヤーのアニメーター
    [Header("IK,なにも入れなくていい")]
    public Animator m_Animator;
    [Header("女の子のLeftHandsを入れる")]
    public Transform m_RightHand;
    private Animation m_Animation;

    //　手を繋いでいるときの移動速度
    [Header("手を繋いでいるときの移動速度")]
    public float keepSpeed = 0.9f;
    //　手を繋いでいないときの移動速度
    [Header("手を繋いでいないときの移動速度")]
    public float nokeepSpeed = 1.1f;
    //　移動するときに回転するスピードを管理するやつ
    [Header("移動するときに回転する速さ")]
    [SerializeField]
    private float quaternionSpeed = 0.2f;

    /// <summary>
    /// Passed to PlayerGravity every Update; that sets the global Physics.gravity, which acts on
    /// every Rigidbody in the scene, not only this one.
    /// </summary>
    private float grvitydown = -50;
    //　プレイヤーの通常時の速さ
    [Header("通常時の移動速度")]
    public float moveSpeed = 2.5f;
    //　ボスが軽傷を受けた時にプレイヤーの速さを遅くするやつ
    [Header("ボスが軽傷状態時の移動速度")]
    public float moveSpeed_2 = 1.5f;
    //　ボスが重傷を受けた時にプレイヤーの速さを遅くするやつ
    [Header("ボスが重傷状態時の移動速度")]
    public float moveSpeed_3 = 1.2f;
    [Header("サウンド関連")]
    public AudioClip sound01;
    /// <summary>
    /// sound02 plays on each death path; sound01 is not played in this class.
    /// </summary>
    public AudioClip sound02;

    private AudioSource m_AudioSource;

    //　カメラの処理などが書いてあるクラスを検索するためのインスタンス
    private PlayerCamera m_PlayerCamera;
    //　水の処理が書いてあるクラスを検索するためのインスタンス
    private PlayerBullet playerBullet;
    /// <summary>
    /// Push checks only the first Enemy found in Start.
    /// </summary>
    private Enemy m_Enemy;
    /// <summary>
    /// Its DraggingGirl flag blocks the hand toggle in Move.
    /// </summary>
    private EnemyManager m_EnemyManager;

    private InputManager m_InputManager;
    private Boss m_Boss;

    //　チュートリアルで画面を暗くするやつ
    private TutorialFade m_TutorialFade;
    /// <summary>
    /// Idle, Move and Move2 poll isTutorial to enter and leave the IDLE states.
    /// </summary>
    private TutorialManager m_TutorialManager;

#endregion

    /// <summary>
    /// Returns ikActive, not playerhandkeep; Move toggles both together, but an enemy-forced
    /// release clears only ikActive.
    /// </summary>
    public bool _PlayerHandKeep
    {
        get { return ikActive; }
    }

    public bool _PlayerDeathCheck
    {
        get { return deathCheck; }
    }

/// <summary>
/// The references found here are used later without null checks: Update reads m_Player and m_Girl
/// every frame, and Move, Move2, Idle and Push call the found managers. The tagged objects, named
/// children and components must therefore exist when the scene starts.
/// </summary>
void Start()
{
    // m_Rain, if assigned in the inspector, is enabled before the Find below replaces it.
    if (m_Rain != null)
        m_Rain.SetActive(true);
    m_Player = GameObject.FindGameObjectWithTag("Player");
    m_Girl = GameObject.FindGameObjectWithTag("Girl");
    m_Rain = GameObject.Find("RainManager");

    // With a plain name, transform.Find searches only the direct children of this object.
    RPCamera = transform.Find("ResetCameraPosition");
    t_PlayerCamera = transform.Find("PlayerCamera");
    m_SlopeRayPoint =  transform.Find("SlopeRayPoint");
    m_headRayPoint = transform.Find("HeadRayPoint");

    // Starts in PLAY and MOVE; if a tutorial is running, Move and Move2 switch to IDLE on the
    // first frames.
    m_PlayerState = PlayerState.PLAY;
    m_PlayerMoveState = PlayerMoveState.MOVE;

    m_KeepHandState =KeepHandState.NOKEEP;
    m_BossisState = BossisState.NODAMAGE;
    m_PlayerDemoPause = PlayerDemoPause.NOPAUSE;

    m_Rigidbody = GetComponent<Rigidbody>();
    m_Animator = GetComponent<Animator>();

    m_PlayerCamera = FindObjectOfType<PlayerCamera>();
    playerBullet = FindObjectOfType<PlayerBullet>();
    m_Enemy =FindObjectOfType<Enemy>();
    m_EnemyManager = FindObjectOfType<EnemyManager>();

    m_Boss = FindObjectOfType<Boss>();

    m_TutorialFade = FindObjectOfType<TutorialFade>();
    m_TutorialManager = FindObjectOfType<TutorialManager>();

    m_AudioSource = GetComponent<AudioSource>();
    m_Animation = GetComponent<Animation>();
    }

    void Update()
    {
        // Sets Physics.gravity again every frame before anything else, even while paused.
        PlayerGravity(grvitydown);

        // playerの座標
        m_PlayerPos = m_Player.transform.position;
        //　女の子の座標を毎フレーム取得
        m_GirlPos = m_Girl.transform.position;
        switch (m_PlayerDemoPause)
        {
            //　ポーズの時の処理。プレイヤーのVelocityをゼロにして物理演算を止める
            case PlayerDemoPause.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;

                CustomRigidFreese();
                break;
            case PlayerDemoPause.NOPAUSE:
                DefaultRigidFreese();

                switch (m_PlayerState)
                {
                    //　立ち止まってるとき。Idle状を実行。
                    case PlayerState.IDLE:
                        Idle();
                        break;
                    //　動けてるとき
                    case PlayerState.PLAY:
                        Move();
                        break;
                    //　死ぬとき
                    case PlayerState.DEAD:
                        Dead();
                        break;
                    //　プレイヤーが水鉄砲を使ってるとき
                    case PlayerState.WATER:

                        // Only PlayerBullet.Water runs in this state and Move does not, so the
                        // stored axes stop being refreshed while FixedUpdate keeps reading them
                        // for whatever m_PlayerMoveState holds.
                        playerBullet.Water();

                        break;
                    //　押すをしたとき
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
    /// Repeats the pause check, then acts on m_PlayerMoveState; of its handlers, only Idle changes
    /// m_PlayerState.
    /// </summary>
    void FixedUpdate()
    {
        switch (m_PlayerDemoPause)
        {
            case PlayerDemoPause.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;

                CustomRigidFreese();
                break;
            case PlayerDemoPause.NOPAUSE:
                DefaultRigidFreese();
                switch (m_PlayerMoveState)
                {
                    //　Idle状態
                    case PlayerMoveState.IDLE:
                        Idle();
                        break;
                    //　Move状態
                    case PlayerMoveState.MOVE:
                        Move2();
                        break;
                    //　プレイヤーがひっくり返っている時
                    case PlayerMoveState.DOWN:
                        DownTwo();
                        break;
                    //　プレイヤーが死亡した時。震える
                    case PlayerMoveState.DEATH:
                        Death();
                        break;
                    //　移動できない状態
                    case PlayerMoveState.WATER_NOMOVE:
                        Water_NoMove();
                        break;
                    case PlayerMoveState.NR_GIRLHELP:
                        N_GirlHelp();
                    break;
                }
                break;
        }
    }
    
    //　何もできない状態
    void Idle()
    {
        // Idle is called from both loops, so either IDLE value zeroes the velocity and checks the
        // tutorial flag; leaving IDLE sets both states together.
        m_Rigidbody.velocity = startVelocity;

        if (!m_TutorialManager.isTutorial)
        {
            m_PlayerMoveState = PlayerMoveState.MOVE;
            m_PlayerState = PlayerState.PLAY;
        }
    }

    void Move2()
    {
        // Setting IDLE does not return, so this physics step still applies movement and IDLE takes
        // effect on the next step.
        if(m_TutorialManager.isTutorial)
        {
            m_PlayerMoveState = PlayerMoveState.IDLE;
        }

        // noworkCounter grows only in Move, by 0.1 per Update, so NoWork is cleared after the
        // first Move call.
        if(noworkCounter >= 0.1f) 
        {
            m_Animator.SetBool("NoWork",false);
        }

        // Records the current facing whenever the camera's slerpCounter is zero or less.
        if (m_PlayerCamera.slerpCounter <= 0)
        {
            resetRotation = Quaternion.LookRotation(transform.forward, transform.up);
        }

        // With the default values, 0 uses moveSpeed 2.5, 1 uses 1.5 and 2 uses 1.2. A count of 3
        // or more falls to the default case and gives 2.5 again.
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
    //　通常状態
    void Move()
    {
        // As in Move2, the rest of this call still runs; the IDLE handler takes over from the next
        // Update.
        if(m_TutorialManager.isTutorial)
        {
            m_PlayerState = PlayerState.IDLE;
        }

        noworkCounter += 0.1f;
        //　女の子に密着してくっついてる間の動き
        switch (m_KeepHandState)
        {
            case KeepHandState.KEEP:
                break;
            //　手を離してるとき
            case KeepHandState.NOKEEP:
                break;
        }
        //　プレイヤーがターゲットに向かってカーソルを当てて水鉄砲をして移動処理
        playerBullet.WaterGun();
        //　手を離した後の浮いてる敵に対しての処理
        EnemysState();
        // Clears the water and down counters on every PLAY frame, so WATER and DOWN timing starts
        // from zero when either state is entered.
        playerBullet.waterCounter = 0;
        downCounter = 0;
        downEndCounter = 0;
        // Clears Release, which the enemy-contact handlers set when they force the hands apart.
        m_Animator.SetBool("Release", false);
        // プレイヤーから女の子の距離を計算して表示
        distance = Vector3.Distance(new Vector3(m_GirlPos.x, 0, m_GirlPos.z), new Vector3(m_PlayerPos.x, 0, m_PlayerPos.z));
        //　左右の移動処理
        moveX = Input.GetAxis("Horizontal");
        //　前後の移動処理
        moveZ = Input.GetAxis("Vertical");

        // The stick axes are kept apart from the keyboard axes; MoveProcess uses the stick only
        // when the keys give zero.
        L_stickX = Input.GetAxis("LeftStickX");
        L_stickY = Input.GetAxis("LeftStickY");
        //　キーボードの「F」を押すか、コントローラーのBボタンを押すと女の子の手を掴んだり離したりする処理
        if ((Input.GetKeyDown(KeyCode.F) && distance <= 1.5f && m_EnemyManager.DraggingGirl == false) || (Input.GetButtonDown("ButtonB") && distance <= 1.5f && m_EnemyManager.DraggingGirl == false))
        {
            // Example: with the girl at (1, 5, 1) and the player at the origin, distance is √2 ≈
            // 1.41, inside 1.5, so F or B toggles; ikActive and playerhandkeep flip together.
            SoundMgr.GetInstance().PlaySE(SENumbers.CONNECTHAND,false);
            ikActive = !ikActive;
            playerhandkeep = !playerhandkeep;
        }

        // Only the R key works here, with no controller button, and the range is the tighter 1
        // unit.
        if (Input.GetKeyDown(KeyCode.R) && distance <= 1)
        {
            m_PlayerState = PlayerState.PUSH;
        }

        //　女の子つないでる時のすべての動作
        if (ikActive)
        {
            handShakeEffectCounter += 0.1f;
            // Example: a full Horizontal input of 1 becomes 0.9 while holding hands, or 1.1
            // otherwise, before MoveProcess multiplies it by the speed.
            moveX *= keepSpeed;
            moveZ *= keepSpeed;
            L_stickX *= keepSpeed;
            L_stickY *= keepSpeed;

            if (handShakeEffectCounter <= 0.1f)
            {
            }
        }
        else
        {
            //　つないでないときの速度。つないでるときと速さを変えたいとき用
            moveZ *= nokeepSpeed;
            moveX *= nokeepSpeed;
            L_stickX *= nokeepSpeed;
            L_stickY *= nokeepSpeed;
            handShakeEffectCounter = 0;
        }

        //　Rigidbody でプレイヤーの回転（transform.rotation）のみをいじる
        if (m_Rigidbody.velocity.magnitude > 0.1f)
        {
            // Turns toward the travel direction by the fixed fraction 0.2 each frame; MoveProcess
            // turns again using the same value scaled by deltaTime. Below a speed of 0.1 the
            // facing is left as it is.
            m_Rigidbody.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(m_Rigidbody.velocity), quaternionSpeed);
        }

        if(m_Rigidbody.velocity.magnitude >= 0.1f) {
            // The Walk_Run parameter receives the raw speed in units per second.
            m_Animator.SetFloat("Walk_Run",m_Rigidbody.velocity.magnitude);
            playerRunChack = true;
        }
        else {
            m_Animator.SetFloat("Walk_Run",0f);
            playerRunChack = false;
        }
    }

    //　小学生に助けてもらう
    void GirlHelp()
    {
        // Only zeroes the velocity; this class has no transition out of GIRLHELP.
        N_GirlHelp();
    }

    //　死んで後ろ向きに倒れて震えるだけ
    void Dead()
    {
        // Each frame in DEAD forces the physics loop to DEATH and stops the camera.
        m_PlayerMoveState = PlayerMoveState.DEATH;
        m_PlayerCamera.m_CameraState = CameraState.STOP;

        if(deathCheck)
        {
            deathEffectCounter += 0.1f;
            // The effect is spawned only on a frame where the counter lies between 19.9 and 20.0;
            // with steps of 0.1 that is about 200 Update calls after death.
            if(deathEffectCounter >= 19.9f && deathEffectCounter <= 20.0f) {
            m_Player.SetActive(false);
            Instantiate(m_DeathEffect, m_PlayerPos, transform.rotation);
            }
        }
    }
    
     void Push()
    {
        m_Animator.SetBool("Help",true);

        // If that enemy is not dragging, Help is cleared in the same frame it was set and PLAY
        // resumes.
        if(m_Enemy.moveState != MoveState.Drag)
        {
            m_Animator.SetBool("Help",false);
            m_PlayerState = PlayerState.PLAY;
        }
    }

    void Down()
    {
        // Each frame keeps the physics loop in DOWN, where DownTwo runs. Example: at 0.1 per
        // Update, the counter reaches 16 after about 160 frames, and then both states return to
        // moving.
        m_PlayerMoveState = PlayerMoveState.DOWN;
        downCounter += 0.1f;
        //　壁に移動不可エリアで触れた時のリアクション用のカウンター。

        if(downCounter >= 16)
        {
            m_PlayerMoveState = PlayerMoveState.MOVE;
            m_PlayerState = PlayerState.PLAY;
        }
    }

    void DownTwo()
    {
            // Zeroing first makes the x term below 0, so the body moves opposite the stick
            // direction plus 2 upward; the stick values are the ones Move read last, before the
            // fall.
            m_Rigidbody.velocity = startVelocity;
            downEndCounter += 0.1f;
            Vector3 forward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
            Vector3 leftstick = forward * L_stickY + Camera.main.transform.right * L_stickX;
            m_Rigidbody.velocity = -leftstick + new Vector3(m_Rigidbody.velocity.x, 2f, 0f);

            // Reached after about 40 physics steps of 0.1; from then on the velocity stays zero
            // until Down ends the state.
            if(downEndCounter >= 4) {
                m_Rigidbody.velocity = startVelocity;
            }
    }
    
    /// <summary>
    /// The DEATH, WATER_NOMOVE and NR_GIRLHELP modes each only hold the body still on every physics
    /// step.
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
    /// Each call moves Move2 one speed step slower, up to a count of 2.
    /// </summary>
    public void BossDamageCounter()
    {
        bossdamagecounter ++;
    }

    void OnCollisionEnter(Collision collision)
    {
        //　プレイヤーが敵に触って、手を繋いでなく、ステートがプレイ中だったとき
        if(collision.gameObject.tag =="Enemy" &  ikActive == false & m_PlayerState == PlayerState.PLAY)
        {
            m_Animator.SetBool("Death",true);
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;
            m_PlayerState = PlayerState.DEAD;
        }
        // Cannot also fire after the first block, because that block sets DEAD; this covers the
        // same death while in WATER.
        if(collision.gameObject.tag =="Enemy" &  ikActive == false & m_PlayerState == PlayerState.WATER)
        {
            m_Animator.SetBool("Death",true);
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;
            m_PlayerState = PlayerState.DEAD;
        }

        //　女の子とつないだ状態で敵に触った時。手を離してダウンする処理をする
        if(collision.gameObject.tag =="Enemy" &  ikActive == true & enemyVisible == false)
        {
            // Applies only while the enemy is not visible; with enemyVisible true, touching an
            // enemy while holding hands does nothing here.
            m_Animator.SetBool("Release",true);
            ikActive = false;
            m_PlayerState = PlayerState.DOWN;
        }

    }

    //　敵に触れた時のプレイヤーの反応
    public void CollideReact()
    {
        // Same result as the collision path, but without the tag check and without the WATER case.
        if (!ikActive && m_PlayerState == PlayerState.PLAY)
        {
            m_Animator.SetBool("Death", true);
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;
            m_PlayerState = PlayerState.DEAD;
        }

        // The two blocks exclude each other through ikActive; unlike OnCollisionEnter, this path
        // ignores enemyVisible.
        if (ikActive)
        {
            m_Animator.SetBool("Release", true);
            ikActive = false;
            m_PlayerState = PlayerState.DOWN;
        }
    }

    //　敵が実体化している時間を数える処理
    void EnemysState()
    {
        // Example: 0.1 × deltaTime per Move call adds 0.1 per second, so the visible state lasts
        // about 10 seconds of PLAY before it is cleared.
        if (enemyVisible == true)
        {
            visibleCounter += 0.1f * Time.deltaTime;

            if (visibleCounter >= 1)
            {
                enemyVisible = false;
                visibleCounter = 0;
            }
        }
    }
    //　プレイヤーの移動スクリプト
   void MoveProcess(float speed_)
    {
        // moveX, moveZ and the stick values are the axes (times the hand speeds), and speed_ is in
        // units per second: the physics step applies the time. Example: axis 1, moveSpeed 2.5,
        // nokeepSpeed 1.1 gives 2.75 units per second.
        Vector3 moveForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
        Vector3 leftstick = moveForward * L_stickY + Camera.main.transform.right * L_stickX;
        Vector3 moveInput = moveForward * moveZ + Camera.main.transform.right * moveX;
        // With no key pressed, the stick's direction is kept by the velocity lines below.
        if (moveInput == Vector3.zero) moveInput = leftstick;
        // Casts stepDistance (0.5) ahead of the slope point against the Terrain layer only;
        // without a hit, the last else branch applies.
        if(Physics.Linecast(m_SlopeRayPoint.position, m_SlopeRayPoint.position + m_SlopeRayPoint.forward * stepDistance, out slopeHit, LayerMask.GetMask(new string[] { "Terrain" })))
        {
          // Example: a surface tilted 30° passes directly. One tilted 80° still passes if nothing
          // on Terrain lies within slopeDistance ahead at 0.3 height, which treats it as a low
          // step.
          if (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) <= slopeLimit
              || (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) > slopeLimit && !Physics.Linecast(m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0),
              m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0) + m_Rigidbody.transform.forward * slopeDistance, LayerMask.GetMask(new string[] { "Terrain" }))))
          {
            
              // When all three head lines (headDistance long) hit Terrain, the vertical velocity is
              // kept as it is.
              // Otherwise 0.3 is added upward on every step to lift the body over the obstacle.
              if (Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + m_headRayPoint.forward * headDistance, out headHit, LayerMask.GetMask(new string[] { "Terrain" }))
                  && Physics.Linecast(m_headRayPoint.position,m_headRayPoint.position + m_headRayPoint.right * headDistance, out headHit,LayerMask.GetMask(new string[] { "Terrain" }))
                  && Physics.Linecast(m_headRayPoint.position,m_headRayPoint.position + -m_headRayPoint.right * headDistance, out headHit,LayerMask.GetMask(new string[] { "Terrain" })
                ))
              {
                  m_Rigidbody.velocity = (leftstick * speed_) + new Vector3(0, m_Rigidbody.velocity.y, 0);
                  // This assignment replaces the one above it, so the velocity kept is the one
                  // built from moveInput (the Horizontal/Vertical axes, or the stick when no key is
                  // pressed).
                  m_Rigidbody.velocity = (moveInput * speed_) + new Vector3(0, m_Rigidbody.velocity.y, 0);
              }
              else
              {
                  m_Rigidbody.velocity = (leftstick * speed_) + new Vector3(0, m_Rigidbody.velocity.y + 0.3f, 0);
                  // Reads back the y raised in the line above, so the extra 0.3 survives the
                  // overwrite.
                  m_Rigidbody.velocity = (moveInput * speed_) + new Vector3(0, m_Rigidbody.velocity.y, 0);
              }
          }
          else
          {
              // Against a slope steeper than slopeLimit with an obstacle at 0.3 height, no
              // separate vertical term is kept, so the fall speed is replaced by the input's own
              // y.
              m_Rigidbody.velocity = leftstick * speed_;
              m_Rigidbody.velocity = moveInput * speed_;
          }
        }
        else
        {
            // Nothing on Terrain ahead: the vertical velocity is kept, so gravity keeps acting.
            m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
            m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
        }
        // Called from FixedUpdate, so the factor is quaternionSpeed times the physics step, for
        // example 0.2 × 0.02 = 0.004 of the turn; this is slow next to the turn in Move.
        if (leftstick != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(leftstick), quaternionSpeed * Time.deltaTime);
        }

        if (moveInput != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveInput), quaternionSpeed * Time.deltaTime);
        }

        // These lines appear only in the Scene view and last a single frame.
        Debug.DrawLine(m_SlopeRayPoint.position, m_SlopeRayPoint.position + m_SlopeRayPoint.forward * stepDistance, Color.red, 0f, true);
        Debug.DrawLine(m_headRayPoint.position, m_headRayPoint.position + m_headRayPoint.forward * headDistance, Color.red, 0f, true);
        Debug.DrawLine(m_headRayPoint.position,m_headRayPoint.position + m_headRayPoint.right * headDistance,Color.red,0f, true);
        Debug.DrawLine(m_headRayPoint.position,m_headRayPoint.position + -m_headRayPoint.right * headDistance,Color.red,0f,true);
    }
    //　物理演算で固定するやつを決める
    void DefaultRigidFreese()
    {
        // Freezing rotation stops collisions from tipping the body, so only code changes its
        // facing; running this every unpaused frame also lifts the position freeze set during a
        // pause.
        m_Rigidbody.constraints = 
        (
            RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY |
                RigidbodyConstraints.FreezeRotationZ
        );
    }
    //　最初に振るrigidbody.constraints
    void CustomRigidFreese()
    {
        // Freezes both position and rotation, so nothing moves the body while paused.
        m_Rigidbody.constraints = 
        (
            RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY |
                RigidbodyConstraints.FreezeRotationZ |
                RigidbodyConstraints.FreezePositionX |
                RigidbodyConstraints.FreezePositionY |
                RigidbodyConstraints.FreezePositionZ
        );
    }
    //　プレイヤーの重力を調整する関数
    void PlayerGravity(float down)
    {
        // Example: with down = −50 and deltaTime 0.02, down becomes −50 + 0.0004 = −49.9996, so
        // gravity stays about −50.
        down -= Time.deltaTime / down;
        Physics.gravity = new Vector3(0, down, 0);
    }
    void OnAnimatorIK()
    {
        // Only holding hands without pushing passes this check; the body sets no IK positions or
        // weights.
        if (ikActive && !pushAction)
        {
            if (!m_Animator) { return; }
            if (m_RightHand != null) { }
        }
    }
}
