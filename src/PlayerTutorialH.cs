/*
 * Drives the tutorial player with two linked state machines. Update handles pause, then dispatches
 * on PlayerStateH for input, hand-holding, pushing, falling and death. FixedUpdate dispatches on
 * PlayerMoveStateH to set the Rigidbody velocity. Update hands work to the physics loop through
 * shared fields: Move leaves scaled input in moveX, moveZ and the stick fields for Move2 and
 * MoveProcess, and Dead and Down switch m_PlayerMoveState. Enemy contact kills the player when
 * hands are not held and knocks them down when they are. While ikActive is set, OnAnimatorIK pins
 * the right hand to m_RightHand.
 */
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// Start also looks up a Rigidbody, AudioSource, Animation and PlayerSound with GetComponent; this
/// attribute only guarantees the Animator.
/// </summary>
[RequireComponent(typeof(Animator))]
public class PlayerTutorialH : MonoBehaviour
{
    public bool _PlayerHandKeep => ikActive;    //他のクラスからikActiveを取得
    public bool _PlayerDeathCheck => deathCheck;    //  //他のクラスからdeathCheckを取得

    /// <summary>
    /// Toggled together with playerhandkeep by F or ButtonB within 1.5 units of the girl, and
    /// cleared by enemy contact; it picks keepSpeed or nokeepSpeed in Move and enables the hand IK.
    /// </summary>
    public bool ikActive;           //ロボットアームを出しているかどうか
    private bool playerhandkeep;    //手を繋いでいるかいないか
    /// <summary>
    /// Recomputed every Move frame: true exactly when the flat distance to the girl is 1.5 or less.
    /// </summary>
    public bool handChack;          //手をつなぐ範囲に稼働しているかどうかチェックする
    public bool playerRunChack;     //プレイヤーが走ってるかチェック
    private bool deathCheck;        //死亡しているかをチェック
    /// <summary>
    /// Cleared by EnemysState once visibleCounter reaches 60.
    /// </summary>
    public bool enemyVisible;       //敵が実体化してるかどうか
    public bool pushAction;         //突き飛ばし行動中かどうか
    bool isDeath;

    [Header("ステージ３の時はTrueに"), SerializeField]
    bool isPlayer_stage3;

    private bool objectcheck;

    private float waterAnimationCounter;    //アニメーションの再生速度を瞬時に１(通常)に切り替える
    /// <summary>
    /// Rises 0.1 per hand-held frame and resets to 0 when hands are released, so only the first
    /// held frame, going from 0 to 0.1, passes the &lt;= 0.1 test that plays the sound and effect.
    /// </summary>
    private float handShakeEffectCounter;   //手ブレエフェクトを１つ生成するカウンター
    /// <summary>
    /// Grows by 0.1 per second in Dead; the death sound plays when it lands between 0.01 and 0.02,
    /// about 0.1 s after death.
    /// </summary>
    private float deathEffectCounter;       //死亡時にエフェクトとサウンドを再生するカウンター

    /// <summary>
    /// Move resets it to 0 every frame; in Down it grows 0.1 per second, so the 0.51 return
    /// threshold is reached after about 5.1 s.
    /// </summary>
    public float downCounter;               //電気の検出がなくなってからプレイヤーにダメージを与え尻もちをつくまでの流れ
    private float downEndCounter;

    [Tooltip("プレイヤーと女の子の距離")]
    public float distance;           //プレイヤーと女の子の距離を測る
    private float moveX;             //キャラが動く前後左右を取得
    private float moveZ;
    public float L_stickX;             //コントローラーのスティックで移動、カメラ移動する短縮
    public float L_stickY;

    [Tooltip("敵が実体化してる時間"), Space(10)]
    public float visibleCounter;        //敵が実体化している時間を見る
    /// <summary>
    /// Grows 0.1 per second while in PLAY; Move2 clears the NoWork animator flag once it reaches
    /// 0.01, about 0.1 s in.
    /// </summary>
    public float noworkCounter;         //どれだけ早く留守番してる子供が走るのをやめるか(IDLEに戻すかどうか)

    /// <summary>
    /// Raised only through BossDamageCounter: 1 selects moveSpeed_2 and the BossOneState flag, 2
    /// selects moveSpeed_3 and BossIsState, and any other value uses moveSpeed.
    /// </summary>
    int bossdamagecounter;      //bossがダメージ
    Vector3 velocity;           //スムーズに視点を移動させるため
    private Vector3 m_Velocity;  //スムーズに移動させるため、値を上書き保存
    private Vector3 m_Forward;       //プレイヤーの方角ベクトルを取る前
    private Vector3 m_Prevforward;   //取った後(後ろに動いてるときにRotationが変にならないため)
    Vector3 m_PlayerPos;        //プレイヤーの座標を取得
    Vector3 m_GirlPos;

    Vector3 m_Input;



    [Space(10)]
    public Vector3 dir;

    public Quaternion resetRotation;        //プレイヤーの現在の向きを一時的に保存する用

    Transform t_PlayerCamera;           //PlayerCameraの位置を取得する用


    [Header("何も入れなくていい")]
    public Transform RPCamera;                  //PlayerBalloonの位置を取る用
    Transform m_SlopeRayPoint;
    Transform m_headRayPoint;
    GameObject m_Player;                //playerを取得(プレイヤー移動取得に必要)
    GameObject m_Girl;                  //Girl(視点移動時に必要)

    [Header("エフェクト関連"), Header("Rainは何も入れなくていい")]
    public GameObject m_Rain;                        //やるマネージャーのオン、オフの管理をする用
    [SerializeField]
    private GameObject m_HandShakeEffect;            //プレイヤーのエフェクト
    [SerializeField]
    private GameObject m_DeathEffect;
    GameObject g_PlayerCamera;                   //PlayerCameraを取得する用
    GameObject m_PlayerRunSound;

    Rigidbody m_Rigidbody;                       //プレイヤーのrigidbody(重力を自分で操作)
    public PlayerStateH m_PlayerState;              //プレイヤーのState
    public PlayerMoveStateH m_PlayerMoveState;
    KeepHandStateH m_KeepHandState;             //今回の仕様は不要
    public PlayerPauseH m_PlayerPause;

    ParticleSystem m_ParticleSystem;                //Effect用
    RaycastHit slopeHit;                            //段差に引っ掛かっているかを確認用
    RaycastHit headHit;                             //同じく

    [Header("サウンド関連")]
    public AudioClip sound01;
    public AudioClip sound02;
    AudioSource m_AudioSource;

    PlayerCamera m_PlayerCamera;
    PlayerBullet_T playerBullet;        //PlayBulletの中にある変数やメソッドを取得する用
    Enemy m_Enemy;
    EnemyManager m_EnemyManager;
    InputManager m_InputManager;
    Boss m_Boss;
    TutorialFade m_TutorialFade;
    TutorialManager m_TutorialManager;
    PlayerSound m_PlayerSound;
    Stage2_EnemyDeadCounter m_Stage2EnemyDeadCounter;
    GirlTutorialH s_Girl;
    EnemyAlpha m_EnemyAlpha;
    EnemyAlpha_Tutorial m_EnemyAlpha_Tutorial;

    [Header("通常時の移動速度")]
    public float moveSpeed = 2.5f;
    [Header("ボスが軽傷状態時の移動速度")]
    public float moveSpeed_2 = 1.5f;
    [Header("ボスが重傷状態時の移動速度")]
    public float moveSpeed_3 = 1f;
    [Header("手を繋いでいるときの移動速度")]            //  プレイヤーが女の子と手を繋いでいるときの移動速度
    public float keepSpeed = 1f;
    [Header("手を繋いでいないときの移動速度")]           //  女の子と手を繋いでいないときの移動速度
    public float nokeepSpeed = 1.1f;
    /// <summary>
    /// Fraction of the way toward the velocity direction that Move turns the rigidbody each frame.
    /// </summary>
    private float quaternionSpeed = 0.2f;

    Animation m_Animation;

    [Header("IK,なにも入れなくていい")]
    public Animator m_Animator;                  //プレイヤーのAnimatorを取る用

    [Header("女の子のLeftHandsを入れる")]
    public Transform m_RightHand;                //空の座標



    /// <summary>
    /// stepDistance is the length of the forward terrain linecast from SlopeRayPoint in
    /// MoveProcess.
    /// </summary>
    [Space(10)]
    [Header("坂を上る時に使う変数")]
    [Tooltip("レイを飛ばす距離"), SerializeField]
    private float stepDistance = 0.5f;        //上れる距離
    /// <summary>
    /// Surfaces whose normal is within this angle of the player's up count as walkable; steeper
    /// hits still pass if the low ray at 0.3 height is clear.
    /// </summary>
    [Tooltip("上れる角度"), SerializeField]
    private float slopeLimit = 65.0f;         //上れる角度
    /// <summary>
    /// Length of that low ray, cast along the player's forward.
    /// </summary>
    [Tooltip("上れる段差の位置から飛ばすレイ"), SerializeField]
    private float slopeDistance = 1.0f;
    /// <summary>
    /// Length of each of the three head rays, cast forward, right and left from HeadRayPoint.
    /// </summary>
    private float headDistance = 2.0f;
    /// <summary>
    /// Zero vector assigned to velocity wherever the player must stand still.
    /// </summary>
    Vector3 startVelocity = new Vector3(0, 0, 0);



    /// <summary>
    /// m_Rain, if set in the Inspector, is enabled before it is reassigned from "RainManager";
    /// afterwards the field points at the found object.
    /// </summary>
    private void Start()
    {
        if (m_Rain != null)
            m_Rain.SetActive(true);
        // Update reads both tagged objects' positions every frame, so a Player and a Girl tag must
        // exist in the scene.
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_Girl = GameObject.FindGameObjectWithTag("Girl");
        m_Rain = GameObject.Find("RainManager");
        g_PlayerCamera = GameObject.Find("PlayerCamera");
        RPCamera = transform.Find("ResetCameraPosition");
        t_PlayerCamera = transform.Find("PlayerCamera");
        m_SlopeRayPoint = transform.Find("SlopeRayPoint");
        m_headRayPoint = transform.Find("HeadRayPoint");
        // Starts playable: Update runs Move and FixedUpdate runs Move2 from the first frame.
        m_PlayerState = PlayerStateH.PLAY;
        m_PlayerMoveState = PlayerMoveStateH.MOVE;
        m_KeepHandState = KeepHandStateH.NOKEEP;
        m_PlayerPause = PlayerPauseH.NOPAUSE;
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Animator = GetComponent<Animator>();
        m_PlayerCamera = FindObjectOfType<PlayerCamera>();
        playerBullet = FindObjectOfType<PlayerBullet_T>();
        m_Enemy = FindObjectOfType<Enemy>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        m_Boss = FindObjectOfType<Boss>();
        m_TutorialFade = FindObjectOfType<TutorialFade>();
        m_TutorialManager = FindObjectOfType<TutorialManager>();
        m_Stage2EnemyDeadCounter = FindObjectOfType<Stage2_EnemyDeadCounter>();
        s_Girl = FindObjectOfType<GirlTutorialH>();
        m_EnemyAlpha = FindObjectOfType<EnemyAlpha>();
        m_EnemyAlpha_Tutorial = FindObjectOfType<EnemyAlpha_Tutorial>();
        m_AudioSource = GetComponent<AudioSource>();
        m_Animation = GetComponent<Animation>();
        m_PlayerSound = GetComponent<PlayerSound>();
        ikActive = false;


        // objectcheck records whether the run-sound object exists; it starts disabled and Move
        // turns it on while the player is moving.
        if (GameObject.Find("PlayerRunSound") != null)
        {

            objectcheck = true;
            m_PlayerRunSound = GameObject.Find("PlayerRunSound");
            m_PlayerRunSound.SetActive(false);
        }

       
    }
    private void Update()
    {
        // Gravity is written to the global Physics.gravity every frame, so it holds even if
        // something else changes it.
        PlayerGravity();
        m_PlayerPos = m_Player.transform.position;
        m_GirlPos = m_Girl.transform.position;
        // Pausing freezes position and rotation and zeroes velocity; unpausing restores
        // FreezeRotation only, which frees position again.
        switch (m_PlayerPause)
        {
            case PlayerPauseH.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;
                CustomRigidFreese();
                break;

            case PlayerPauseH.NOPAUSE:

                DefaultRigidFreese();

                switch (m_PlayerState)
                {
                    case PlayerStateH.IDLE:
                        Idle();
                        break;

                    case PlayerStateH.PLAY:
                        Move();
                        break;

                    case PlayerStateH.DEAD:
                        Dead();
                        break;

                    case PlayerStateH.WATER:
                        // In the water state this component hands the frame to PlayerBullet_T and
                        // does nothing else.
                        playerBullet.Water();
                        break;

                    case PlayerStateH.PUSH:
                        Push();
                        break;

                    case PlayerStateH.DOWN:
                        Down();
                        break;

                    case PlayerStateH.GIRLHELP:
                        GirlHelp();
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Runs on the physics step and applies whichever movement state Update's handlers last set,
    /// such as DEATH from Dead or DOWN from Down.
    /// </summary>
    private void FixedUpdate()
    {

        switch (m_PlayerMoveState)
        {
            case PlayerMoveStateH.IDLE:
                Idle();
                break;

            case PlayerMoveStateH.MOVE:
                Move2();
                break;

            case PlayerMoveStateH.DOWN:
                DownTwo();
                break;
            case PlayerMoveStateH.DEATH:
                Death();
                break;

            case PlayerMoveStateH.WATER_NOMOVE:
                Water_NoMove();
                break;

            case PlayerMoveStateH.NR_GIRLHELP:
                N_GirlHelp();
                break;
        }
    }

    /// <summary>
    /// Reached from both loops; holds the player still until the tutorial manager clears
    /// isTutorial, then returns both state machines to moving and playing.
    /// </summary>
    void Idle()//何も出来ない状態
    {
        m_Rigidbody.velocity = startVelocity;

        if (m_TutorialManager.isTutorial == false)
        {
            m_PlayerMoveState = PlayerMoveStateH.MOVE;

            m_PlayerState = PlayerStateH.PLAY;
        }
    }

    void Move2()
    {
        // The switch to IDLE takes effect on the next physics step; this step still moves the
        // player.
        if (m_TutorialManager.isTutorial == true)
        {
            m_PlayerMoveState = PlayerMoveStateH.IDLE;
        }

        if (noworkCounter >= 0.01f)
        {
            m_Animator.SetBool("NoWork", false);
        }

        // While the camera is not slerping, the current facing is stored in resetRotation.
        if (m_PlayerCamera.slerpCounter <= 0.0f)
        {
            resetRotation = Quaternion.LookRotation(transform.forward, transform.up);
        }

        switch (bossdamagecounter)
        {
            default:
                MoveProcess(moveSpeed);
                break;

            case 1:                             //軽傷
                m_Animator.SetBool("BossOneState", true);
                MoveProcess(moveSpeed_2);
                break;

            case 2:                             //重傷
                m_Animator.SetBool("BossIsState", true);
                MoveProcess(moveSpeed_3);
                break;
        }
    }


    void Move()
    {
        // A zero time scale halts the body, but the rest of Move still runs this frame.
        if (Time.timeScale == 0)
        {
            m_Rigidbody.velocity = startVelocity;
        }
        
        // The switch to IDLE takes effect next frame; this frame continues as normal.
        if(m_TutorialManager.isTutorial == true)
        {
            m_PlayerState = PlayerStateH.IDLE;
        }


        noworkCounter += 0.1f * Time.deltaTime;

        switch (m_KeepHandState)
        {
            case KeepHandStateH.KEEP:
                break;

            case KeepHandStateH.NOKEEP:
                break;
        }

        playerBullet.WaterGun();                            //水を出す
        EnemysState();

        // Clearing these here makes each new Down and DownTwo sequence start from zero.
        downCounter = 0;
        downEndCounter = 0;
        m_Animator.SetBool("Release", false);
        playerBullet.isWater = false;

        // Height is dropped so only ground distance counts: the girl at (1, 2, 1) and the player
        // at the origin are about 1.41 apart, within hand range.
        distance = Vector3.Distance(new Vector3(m_GirlPos.x, 0, m_GirlPos.z), new Vector3(m_PlayerPos.x, 0, m_PlayerPos.z));//プレイヤーと女の子位置を調べる

        PlayerGravity();        //自作重力

        // Input is scaled here by moveSpeed, below by keepSpeed or nokeepSpeed, and again by the
        // speed MoveProcess receives: full forward without hands gives 1 × 2.5 × 1.1 = 2.75, then
        // × 2.5 = 6.875.
        moveX = Input.GetAxis("Horizontal") * moveSpeed;        //プレイヤーの横移動
        moveZ = Input.GetAxis("Vertical") * moveSpeed;            //プレイヤーの前後(斜め)移動
        L_stickX = Input.GetAxis("LeftStickX") * moveSpeed;       //プレイヤーの横移動
        L_stickY = Input.GetAxis("LeftStickY") * moveSpeed;       //プレイヤーの前後(斜め)移動


        // && binds tighter than ||, so each key path needs the girl within 1.5 units and not being
        // dragged.
        if (Input.GetKeyDown(KeyCode.F) && distance <= 1.5f && !m_EnemyManager.DraggingGirl ||
            Input.GetButtonDown("ButtonB") && distance <= 1.5f && !m_EnemyManager.DraggingGirl)          //プレイヤーが女の子と手を繋いでいるかどうかのチェック
        {
            if (GameObject.Find("DirectionCamera") != null)         //演出を盛り込むために追加
            {
                // While a direction sequence runs, the whole rest of Move is skipped for this
                // frame, not just the toggle.
                if (GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>().IsDirectionBetween)
                {
                    return;
                }
            }
            SoundMgr.GetInstance().PlaySE(SENumbers.CONNECTHAND, false);
            ikActive = !ikActive;
            playerhandkeep = !playerhandkeep;
        }

        if (distance <= 1.5f)        //  プレイヤーと女の子が1.5以下の場合
        {
            handChack = true;       //手をつなげる
        }
        else                        //プレイヤーと女の子が1.5以上の場合
        {
            handChack = false;      //手をつなげない
        }

        // R within 1 unit switches to PUSH, which Push leaves once the enemy stops dragging.
        if (Input.GetKeyDown(KeyCode.R) && distance <= 1f)       //生命が宿らない未来に消えて
        {
            m_PlayerState = PlayerStateH.PUSH;
        }

        if (ikActive)               //女の子と手を繋いだ時
        {
            handShakeEffectCounter += 0.1f;
            moveX = moveX * keepSpeed;                          //手をつないだら移動速度に * 変数(keepSpeed)分掛ける
            moveZ = moveZ * keepSpeed;

            L_stickX = L_stickX * keepSpeed;                          //手をつないだら移動速度に * 変数(keepSpeed)分掛ける
            L_stickY = L_stickY * keepSpeed;

            if (handShakeEffectCounter <= 0.1f)
            {
                m_AudioSource.PlayOneShot(sound01);               //サウンドを鳴らしエフェクトを生成
                Instantiate(m_HandShakeEffect, m_PlayerPos + new Vector3(0, 0.1f, 0), transform.rotation);
            }
        }
        else                        //女の子と手を離した時
        {
            moveZ = moveZ * nokeepSpeed;                        //手を離したら速度に * nokeepSpeed分掛ける
            moveX = moveX * nokeepSpeed;

            L_stickX = L_stickX * nokeepSpeed;                          //手を離したら速度に * nokeepSpeed分掛ける
            L_stickY = L_stickY * nokeepSpeed;

            handShakeEffectCounter = 0;
        }

        // Turning waits for real motion, so LookRotation is never given a near-zero velocity.
        if (m_Rigidbody.velocity.magnitude > 0.1f)         // 速度が0.1以上の時のみ
        {
            m_Rigidbody.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(m_Rigidbody.velocity), quaternionSpeed);
        }

        // The run sound, Walk_Run and playerRunChack all follow the same 0.1 speed threshold.
        if (m_Rigidbody.velocity.magnitude >= 0.1f)
        {
            if (objectcheck)
            {
                m_PlayerRunSound.SetActive(true);
            }          //無関係なオブジェクトを作成させない
            m_Animator.SetFloat("Walk_Run", m_Rigidbody.velocity.magnitude);        //移動速度を変数へ
            playerRunChack = true;
        }
        else
        {
            if (GameObject.Find("PlayerRunSound") != null)
            {
                m_PlayerRunSound.SetActive(false);
            }
            m_Animator.SetFloat("Walk_Run", 0.0f);                      //変数(Animator)へ入れた数値を0へ
            playerRunChack = false;
        }
       
        // The girl being down forces the player into DOWN as well, with the animator releasing the
        // hands.
        if (s_Girl._GirlDownCheck)
        {
            m_Animator.SetBool("Release", true);
            m_PlayerState = PlayerStateH.DOWN;
        }
    }

    /// <summary>
    /// Zeroes velocity from Update too, while FixedUpdate does the same in NR_GIRLHELP.
    /// </summary>
    void GirlHelp()
    {
        N_GirlHelp();
    }

    void Dead()                 // プレイヤーが死亡したとき
    {
        // The DEATH move state makes FixedUpdate call Death, which holds velocity at zero, and the
        // camera is stopped as well.
        m_PlayerMoveState = PlayerMoveStateH.DEATH;

        m_PlayerCamera.m_CameraState = CameraState.STOP;

        // isDeath stops the counter once the sound has played, so sound02 plays once per death.
        if (deathCheck)
        {
            if (isDeath == false)
            {
                deathEffectCounter += 0.1f * Time.deltaTime;
            }
            if (deathEffectCounter >= 0.01f && deathEffectCounter <= 0.02f)                //死亡サウンド再生
            {
                deathEffectCounter = 0;

                isDeath = true;
                m_AudioSource.PlayOneShot(sound02);
            }
        }
    }

    void Push()
    {
        m_Animator.SetBool("Help", true);

        // Help stays on only while the enemy is dragging; any other enemy move state ends the push
        // and returns to PLAY.
        if (m_Enemy.moveState != MoveState.Drag)
        {
            m_Animator.SetBool("Help", false);

            m_PlayerState = PlayerStateH.PLAY;
        }
    }

    void Down()
    {
        // Timeline at 0.1 per second: sounds[0] near 1 s, sounds[1] and the Release reset near 3
        // s, Walk_Run zeroed from 5 s, and back to MOVE and PLAY at 5.1 s.
        m_PlayerMoveState = PlayerMoveStateH.DOWN;

        downCounter += 0.1f * Time.deltaTime;

        if (downCounter >= 0.1f && downCounter <= 0.105f)
        {
            m_AudioSource.PlayOneShot(m_PlayerSound.sounds[0]);
        }

        if (downCounter >= 0.3f && downCounter <= 0.305f)
        {
            m_AudioSource.PlayOneShot(m_PlayerSound.sounds[1]);
            m_Animator.SetBool("Release", false);
        }

        if (downCounter >= 0.5f)
        {
            m_Animator.SetFloat("Walk_Run", 0.0f);                      //変数(Animator)へ入れた数値を0へ
        }

        if (downCounter >= 0.51f)
        {
            m_PlayerMoveState = PlayerMoveStateH.MOVE;

            m_PlayerState = PlayerStateH.PLAY;
        }
    }

    void DownTwo()
    {
        m_Rigidbody.velocity = startVelocity;       //プレイヤーの動きを止める(ダメージを受けてスポットライトを落とすのでプレイヤー固有の動きを少しの間停止する)
        // Counts physics steps; at 0.1 each, velocity is held at zero after about 40 steps.
        downEndCounter += 0.1f;

        // The stick values are the ones Move stored before the fall, since Move does not run in
        // the DOWN state.
        Vector3 cameraForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
        Vector3 leftstick = cameraForward * L_stickY + Camera.main.transform.right * L_stickX;

        // With velocity just zeroed, this is the reverse of the stick direction plus an upward 2,
        // knocking the player back against their last input.
        m_Rigidbody.velocity = -leftstick + new Vector3(m_Rigidbody.velocity.x, 2, 0);

        if (downEndCounter >= 4)
            m_Rigidbody.velocity = startVelocity;
    }

    void Death()
    {
        m_Rigidbody.velocity = startVelocity;       //万が一引っかかって回っても止まる用
    }

    void Water_NoMove()
    {
        m_Rigidbody.velocity = startVelocity;               //回転しないように
    }

    void N_GirlHelp()
    {
        m_Rigidbody.velocity = startVelocity;               //回転しないように
    
    }

    /// <summary>
    /// Each call moves the player one step down the speed table in Move2.
    /// </summary>
    public void BossDamageCounter()
    {
        bossdamagecounter++;
    }

    void OnCollisionEnter(Collision collision)        //当たり判定を検知
    {
        // Without hands held, touching an Enemy-tagged object in PLAY or WATER is fatal.
        if (collision.gameObject.tag == "Enemy" && !ikActive && m_PlayerState == PlayerStateH.PLAY ||
            collision.gameObject.tag == "Enemy" && !ikActive && m_PlayerState == PlayerStateH.WATER)  //手つないでなくて、ステートがPLAY か WATERの際に
        {

            m_Animator.SetBool("Death", true);
            deathCheck = true;
            m_PlayerState = PlayerStateH.DEAD;                      //死亡ステートへ
        }

        // When holding hands, contact with an enemy that is not materialized becomes a knock-down;
        // either alpha component not being Visible is enough. The fatal check above already failed
        // on ikActive, so only one branch fires per contact.
        if (collision.gameObject.tag == "Enemy" && ikActive && !enemyVisible && m_EnemyAlpha.visibleState != VisibleState.Visible ||
            collision.gameObject.tag == "Enemy" && ikActive && !enemyVisible && m_EnemyAlpha_Tutorial.visibleState != VisibleState.Visible)       //手をつないでいて、実体化してない時
        {
            m_Animator.SetBool("Release", true);

            ikActive = false;
            m_PlayerState = PlayerStateH.DOWN;
        }

    }

    /// <summary>
    /// Same death outcome as CollideReact, but with no check of hands or state.
    /// </summary>
    void Kill()//敵が踏みつけに来た時
    {
        m_Animator.SetBool("Death", true);
        m_AudioSource.PlayOneShot(sound02);
        deathCheck = true;
        m_PlayerState = PlayerStateH.DEAD;//死亡ステートへ
    }

    public void CollideReact() //踏みつけ当たった時
    {
        // The two branches are exclusive on ikActive; a player without hands held who is outside
        // PLAY is left unchanged.
        if (!ikActive && m_PlayerState == PlayerStateH.PLAY)
        {
            m_Animator.SetBool("Death", true);
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;
            m_PlayerState = PlayerStateH.DEAD;                      //死亡ステートへ
        }

        if (ikActive)
        {
            m_Animator.SetBool("Release", true);
            ikActive = false;
            m_PlayerState = PlayerStateH.DOWN;
        }
    }

    void EnemysState()          //敵の状態を取得
    {
        if (enemyVisible)           //敵が実体化していたら
        {
            // Counted per frame, not per second: 600 frames in PLAY take it from 0 to 60.
            visibleCounter += 0.1f;
            if (visibleCounter >= 60)   //60を過ぎたら消失し、初期化
            {
                enemyVisible = false;
                visibleCounter = 0;
            }
        }
    }

    void MoveProcess(float speed_)
    {
        // With the camera object inactive no velocity is written, so the body keeps its previous
        // velocity.
        if (g_PlayerCamera.activeSelf)                             //カメラが有効の時だけ
        {
            //プレイヤー移動
            Vector3 cameraForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;

            // Camera forward is flattened and renormalized, so looking up or down does not slow
            // movement: (0, -0.5, 0.866) becomes (0, 0, 1).
            Vector3 leftstick = cameraForward * L_stickY + Camera.main.transform.right * L_stickX;
            // When both inputs are active, moveInput is assigned last in every branch below, so
            // the keyboard direction decides velocity and facing.
            Vector3 moveInput = cameraForward * moveZ + Camera.main.transform.right * moveX;
            // Either input moves and turns the player: an idle one takes the other's direction.
            if (leftstick == Vector3.zero) leftstick = moveInput;
            if (moveInput == Vector3.zero) moveInput = leftstick;

            // A terrain hit within stepDistance ahead means the way forward is sloped or blocked.
            if (Physics.Linecast(m_SlopeRayPoint.position, m_SlopeRayPoint.position + m_SlopeRayPoint.forward * stepDistance, out slopeHit, LayerMask.GetMask("Terrain")))
            {
                // Passes for a slope up to slopeLimit, or for a steeper face whose low ray at 0.3
                // height finds nothing within slopeDistance, which treats it as a low step.
                if (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) <= slopeLimit || (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) > slopeLimit && !Physics.Linecast(m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0), m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0) + m_Rigidbody.transform.forward * slopeDistance, LayerMask.GetMask("Terrain"))))
                {
                    // When all three head rays hit terrain, vertical velocity is kept; otherwise
                    // 0.3 is added to the vertical velocity carried into the final assignment,
                    // lifting the player.
                    if (Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + m_headRayPoint.forward * headDistance, out headHit, LayerMask.GetMask("Terrain")) && Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + m_headRayPoint.right * headDistance, out headHit, LayerMask.GetMask("Terrain")) && Physics.Linecast(m_headRayPoint.position, m_headRayPoint.position + (-m_headRayPoint.right) * headDistance, out headHit, LayerMask.GetMask("Terrain")))
                    {
                        m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                        m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                    }
                    else
                    {
                        m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y + 0.3f, 0);
                        m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                    }
                }
            else
            {
                // A face that is too steep, with the low ray blocked, gets horizontal velocity
                // only, zeroing the vertical part.
                m_Rigidbody.velocity = leftstick * speed_;
                m_Rigidbody.velocity = moveInput * speed_;
            }
            }
            else
            {
                // Nothing ahead: horizontal input with vertical velocity kept, so gravity still
                // acts.
                m_Rigidbody.velocity = leftstick * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
                m_Rigidbody.velocity = moveInput * speed_ + new Vector3(0, m_Rigidbody.velocity.y, 0);
            }

            // By here moveInput is nonzero whenever either input is, so LookRotation never
            // receives a zero vector.
            if (leftstick != Vector3.zero || moveInput != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(leftstick);
                transform.rotation = Quaternion.LookRotation(moveInput);
            }

            // Draws the slope and head rays for the editor view only.
            Debug.DrawLine(m_SlopeRayPoint.position, m_SlopeRayPoint.position + m_SlopeRayPoint.forward * stepDistance, Color.red, 0f, true);

            Debug.DrawLine(m_headRayPoint.position, m_headRayPoint.position + m_headRayPoint.forward * headDistance, Color.red, 0f, true);
            Debug.DrawLine(m_headRayPoint.position, m_headRayPoint.position + m_headRayPoint.right * headDistance, Color.red, 0f, true);
            Debug.DrawLine(m_headRayPoint.position, m_headRayPoint.position + (-m_headRayPoint.right) * headDistance, Color.red, 0f, true);
        }
    }

    void DefaultRigidFreese()
    {
        // Only rotation is frozen, leaving position free for physics.
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
    }

    void CustomRigidFreese()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    void PlayerGravity()        //プレイヤーの重力を自分で操作
    {
        // Physics.gravity is global, so every Rigidbody in the scene falls with this stronger
        // value.
        Physics.gravity = new Vector3(0, -120.8f, 0);
    }

    void OnAnimatorIK()             //IKの処理
    {
        // Called by the Animator during its IK pass; with hands held and no push, the right hand
        // is fully weighted onto m_RightHand's position and rotation each frame.
        if (ikActive && !pushAction)      //ロボットアームを繋いでる(ikActive)時かつ、push処理(急な敵対策行動)中でない時
        {

            if (!m_Animator) { return; }

            //右手も繋ぐならこのような要領で組み込めばよいです//
            if (m_RightHand != null)          // right handが入って空じゃない時のみ
            {
                m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);      //空から右手へ変更
                m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHand.position);         //空の座標を右手に入れる
                m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_RightHand.rotation);       //空のQuartanionを右手に入れる
            }
        }
    }
}
