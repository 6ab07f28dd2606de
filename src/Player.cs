/*
 * Drives the player character through two linked state machines. Update runs m_PlayerState once
 * per frame to read input, take or drop the girl's hand, count timers and pick the next state.
 * FixedUpdate runs m_PlayerMoveState to set the Rigidbody velocity. Move fills moveX, moveZ and
 * the stick fields, and Move2 and MoveProcess turn those into a velocity relative to the camera,
 * scaled by a speed chosen from bossdamagecounter. ikActive is the hand-holding flag; the speed
 * scaling, OnAnimatorIK and both collision handlers share it. Movement stays frozen until
 * m_PlayerPause is set to NOPAUSE, because Start sets PAUSENOW.
 */
using UnityEngine;


/// <summary>
/// Start fetches this Animator with GetComponent, and OnAnimatorIK drives it, so the attribute
/// keeps the component on the object.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Player : MonoBehaviour//プレイヤーver,2　
{
    
    /// <summary>
    /// The flag for holding the girl's hand. It starts true, but Start overwrites it: false in the
    /// tutorial or on stage 3, true otherwise. Afterwards the F key or ButtonB toggles it in Move,
    /// and an enemy hit clears it.
    /// </summary>
    public bool ikActive = true;                                                    //女の子とプレイヤーが両手つなぎする(IKを使用)
                                                                                    //Enemyが女の子を見る
    bool playerhandkeep;                                                            //プレイヤーと女の子両手つなぎ

    /// <summary>
    /// Recomputed on every PLAY frame; true while the girl is within 1.5 units on the flat plane,
    /// the same range the hand toggle uses.
    /// </summary>
    public bool handChack;                                                          //右クリックを押せるかどうか(Enemy.cs)
    /// <summary>
    /// True while the Rigidbody moves at 0.5 units per second or more. Move sets it each PLAY
    /// frame.
    /// </summary>
    public bool playerRunChack;                                                     //プレイヤーの移動判定(EnemyAlpha)

    [HeaderAttribute("手を繋いでいるときの移動速度")]
    public float keepSpeed = 0.9f;                                                  //keepspeed

    [HeaderAttribute("手を繋いでいないときの移動速度")]
    public float nokeepSpeed = 1.1f;

    [HeaderAttribute("移動するときに回転する速さ")]
    [SerializeField]
    float quaternionSpeed = 0.2f;                                                   //回転速度

    /// <summary>
    /// Passed by value to PlayerGravity every frame, so the field itself keeps -50 and no pull
    /// builds up across frames.
    /// </summary>
    float gravitydown = -50.0f;
    /// <summary>
    /// The base speed that MoveProcess multiplies the scaled input by. Move2 picks this one,
    /// moveSpeed_2 or moveSpeed_3 from bossdamagecounter.
    /// </summary>
    [HeaderAttribute("通常時の移動速度")]
    public float moveSpeed = 2.5f;                                                  //通常

    [HeaderAttribute("ボスが軽傷状態時の移動速度")]
    public float moveSpeed_2 = 1.5f;                                                 //軽傷

    [HeaderAttribute("ボスが重傷状態時の移動速度")]
    public float moveSpeed_3 = 1.2f;                                                 //重傷

    /// <summary>
    /// MoveProcess uses the slope settings: a line stepDistance long from SlopeRayPoint finds
    /// Terrain ahead, and slopeLimit is the steepest surface angle from up that counts as walkable.
    /// </summary>
    [SpaceAttribute(10)]
    [HeaderAttribute("坂を上る時に使う変数")]

    [Tooltip("レイを飛ばす距離")]
    [SerializeField]
    private float stepDistance = 0.5f;

    [Tooltip("上れる角度")]
    [SerializeField]
    private float slopeLimit = 65f;

    /// <summary>
    /// The length of the check line cast forward from 0.3 units above the feet. A steeper surface
    /// is still climbed when this line hits no Terrain, as happens with a low step.
    /// </summary>
    [Tooltip("上れる段差の位置から飛ばすレイ")]
    [SerializeField]
    private float slopeDistance = 1f;
    /// <summary>
    /// The length of the three head lines (forward, right, left) in MoveProcess that choose between
    /// the plain and the lifting velocity.
    /// </summary>
    float headDistance = 2.0f;
    bool deathCheck;                                                                //プレイヤー死亡処理処理

    /// <summary>
    /// Once set, EnemysState clears it after the counter reaches 1 at 0.1 per second, about 10
    /// seconds. While it is true, OnCollisionEnter does not release the hand on an Enemy hit.
    /// </summary>
    public bool enemyVisible;                                                      //Enemyが実体化している判定(Stage2_EnemyDeadCounter,EnemyAlpha,Enemy_blue,Enemy_red)

    public bool pushAction;                                                         //女の子を押していいかどうか（Enemyで使用）

    /// <summary>
    /// Latches after the death sound in Dead has played, which stops deathEffectCounter from rising
    /// again.
    /// </summary>
    bool isDeath;                                                                   //Effect一回だけ再生

    bool isChack;                                                                   //チュートリアルかどうかフラグ

    [HeaderAttribute("ステージ３の時はTrueに")]
    [SerializeField]
    private bool isPlayer_stage3;                                                    //ステージ３の時はTrueに

    bool objectcheck;
    
    /// <summary>
    /// A zero vector assigned to the Rigidbody wherever a state must stand still.
    /// </summary>
    Vector3 startVelocity = new Vector3(0, 0, 0);
    Vector3 velocity;
    Vector3 m_Velocity = Vector3.zero;
    Vector3 m_Forward;
    Vector3 m_Prevforward;

    Vector3 m_PlayerPos;                                                            //playerの位置　PlayerBulletで使用
    Vector3 m_GirlPos;                                                              //girlの位置
    Vector3 m_Input;

    [HeaderAttribute("何も入れなくていい")]
    public Transform RPCamera;                                                      //カメラを一回対面させる位置取得
    Transform t_PlayerCamera;                                                       //カメラのTransform取得
    Transform m_SlopeRayPoint;
    Transform m_headRayPoint;                                                       //プレイヤーの頭

    GameObject m_Player,m_Girl;                                                     //Playerオブジェクトと女の子オブジェクト
    GameObject g_PlayerCamera;                                                      //プレイヤーのカメラ取得               

    public bool TutorialDemo;                                                       //女の子と手つなぎチュートリアル
    /// <summary>
    /// Move2 sets it to 1 or 2 for the two damage levels.
    /// </summary>
    public int ColorCount;                                                          //青、赤UIを判定するための値

    GameObject m_PlayerRunSound;

    [SpaceAttribute(10)]
    public Vector3 dir;                                                             //踏んだ（床タグ）時の方向、（playergirlgimmick)
    /// <summary>
    /// Move2 refreshes it from the current facing whenever the camera's slerpCounter is 0 or below,
    /// so it holds the last facing from before the camera began its turn.
    /// </summary>
    public Quaternion resetRotation;                                                //x軸だけを向く様にするための変数
    Quaternion rotation;                                                            //プレイヤーの方向

    [SerializeField]
    GameObject m_HandShakeEffect;
    [SerializeField]
    GameObject m_DeathEffect;

    Rigidbody m_Rigidbody;                                                          //Rigidbody

    public PlayerState m_PlayerState;                                               //プレイヤーState(Enum)
    public PlayerMoveState m_PlayerMoveState;                                       //PlayerMoveState(Enum)
    BossisState m_BossisState;                                                      //BossisState(Enum)
    KeepHandState m_KeepHandState;
    public PlayerPause m_PlayerPause;                                               //プレイヤーStop(ゲームが一時停止した時に止める)

	ParticleSystem m_ParticleSystem;

    RaycastHit slopeHit;

    RaycastHit headHit;

    
    PlayerCamera m_PlayerCamera;
    PlayerBullet playerBullet;
    Enemy m_Enemy;
    EnemyManager m_EnemyManager;
    InputManager m_InputManager;
    Boss m_Boss;
    TutorialFade m_TutorialFade;
    TutorialManager m_TutorialManager;
    PlayerSound m_PlayerSound;
    Stage2_EnemyDeadCounter m_Stage2EnemyDeadCounter;
    Girl s_Girl;
    EnemyAlpha m_EnemyAlpha;
    EnemyAlpha_Tutorial m_EnemyAlpha_Tutorial;

    [HeaderAttribute("IK,なにも入れなくていい")]
    public Animator m_Animator;
    [HeaderAttribute("女の子のLeftHandsを入れる")]
    public Transform m_RightHand;

    /// <summary>
    /// Timer for the DOWN state. It rises 0.1 per second in Down and is reset to 0 on every PLAY
    /// frame in Move.
    /// </summary>
    public float downCounter;
    float downEndCounter;
    float waterAnimationCounter;
    float handShakeEffectCounter;
    float deathEffectCounter;

    [HeaderAttribute("エフェクト関連")]
    [HeaderAttribute("Rainは何も入れなくていい")]
    public GameObject m_Rain;                                                       //雨

    Animation m_Animation;

    ///<summary>
    ///移動に使う変数
    ///</summary>
    [Tooltip("プレイヤーと女の子の距離")]
    public float distance; //距離

    //　移動処理
    float moveX;
    float moveZ;


    public float L_stickX;
    public float L_stickY;

    [SpaceAttribute(10)]
    [Tooltip ("敵が実体化してる時間")]
    public float visibleCounter;                    //足音を聞いて実体化する時間

    /// <summary>
    /// Rises 0.1 per second in Move. WaterGun zeroes it, and Move2 clears the NoWork animator bool
    /// once it reaches 0.01.
    /// </summary>
    public float noworkCounter;                     //水鉄砲のIdle用カウンター

    /// <summary>
    /// Incremented by BossDamageCounter. In Move2, 0 is unhurt, 1 is light damage and 2 is heavy
    /// damage; 3 or more falls back to moveSpeed.
    /// </summary>
    public int bossdamagecounter;                   //ガウスのダメージ量（0,軽傷,重傷）

    [HeaderAttribute("サウンド関連")]
    public	AudioClip sound01;							//水鉄砲の音
	public	AudioClip sound02;							//死んだ時

	AudioSource m_AudioSource;

    /// <summary>
    /// Reports ikActive, the hand-holding flag that the rest of the class reads.
    /// </summary>
    public bool _PlayerHandKeep
    {
        get { return ikActive; }
    }

    public bool _PlayerDeathCheck
    {
        get { return deathCheck; }
    }


    // Use this for initialization
    void Start()
    {
        // This enables the object assigned in the inspector, if any, before the field is
        // overwritten below with the object found by the name "RainManager".
        if (m_Rain != null)
            m_Rain.SetActive(true);
        //　Object探索
        m_Player = GameObject.FindGameObjectWithTag("Player");　                    //PlayerGameObject
        m_Girl = GameObject.FindGameObjectWithTag("Girl");                          //Girl
        m_Rain = GameObject.Find("RainManager");                                    //雨
        g_PlayerCamera = GameObject.Find("PlayerCamera");                           //PlayerCamera
        RPCamera = transform.Find("ResetCameraPosition");                           //カメラ

        t_PlayerCamera = transform.Find("PlayerCamera");                            //カメラ
        m_SlopeRayPoint = transform.Find("SlopeRayPoint");                          //坂ノぼり
        m_headRayPoint = transform.Find("HeadRayPoint");                           　//傘用

        // Starts the logic state in PLAY and the physics state in MOVE, so once the pause is
        // lifted, Move and Move2 run together.
        m_PlayerState = PlayerState.PLAY;                                           //プレイヤーState = PLAY

        m_PlayerMoveState = PlayerMoveState.MOVE;                                   //PlayerMoveState = MOVE

        m_KeepHandState = KeepHandState.NOKEEP;

        m_BossisState = BossisState.NODAMAGE;                                       //BossisState = NODAMAGE

        // Both Update and FixedUpdate freeze position and rotation in this pause, so the player
        // stays still until m_PlayerPause is set to NOPAUSE.
        m_PlayerPause = PlayerPause.PAUSENOW;                                       //開始時にpauseで止める

        m_Rigidbody = GetComponent<Rigidbody>();

        m_Animator = GetComponent<Animator>();                                      //Animator

        //　スクリプト探索
        m_PlayerCamera = FindObjectOfType<PlayerCamera>();               　         //playercamera script1
        playerBullet = FindObjectOfType<PlayerBullet>();                            //playerbullet script
        m_Enemy = FindObjectOfType<Enemy>();                                        //enemy script
        m_EnemyManager = FindObjectOfType<EnemyManager>();                          //enemymanager script
        m_Boss = FindObjectOfType<Boss>();                                          //boss script
        m_TutorialFade = FindObjectOfType<TutorialFade>();                          //tutorialfade script
        m_Stage2EnemyDeadCounter = FindObjectOfType<Stage2_EnemyDeadCounter>();                      //stage2_enemydeadcounter script
        s_Girl = FindObjectOfType<Girl>();                                          //girl script
        m_EnemyAlpha = FindObjectOfType<EnemyAlpha>();                              //enemyalpha script
        m_EnemyAlpha_Tutorial = FindObjectOfType<EnemyAlpha_Tutorial>();            //チュートリアル敵

        m_AudioSource = GetComponent<AudioSource>();                                //AudioSource

        m_Animation = GetComponent<Animation>();

        m_PlayerSound = GetComponent<PlayerSound>();

        m_TutorialManager = FindObjectOfType<TutorialManager>();

        // isChack only records whether an active object named TutorialManager exists. The next
        // line reads m_TutorialManager directly, so a TutorialManager component is expected in the
        // scene.
        if (GameObject.Find("TutorialManager") != null)
        {
            isChack = true;
        }

        if (m_TutorialManager.isTutorial || isPlayer_stage3)                        　//isTutorialがtrueの時
        {
            ikActive = false;                                                       //ikをoffに
        }
        else
        {
            ikActive = true;                                                        //ikをonに
        }

        // GameObject.Find only returns active objects, so the run-sound object is found here while
        // it is active and then switched off. Move keeps this reference to turn it back on.
        if(GameObject.Find("PlayerRunSound") != null)
        {
            objectcheck = true;
            m_PlayerRunSound = GameObject.Find("PlayerRunSound");
            m_PlayerRunSound.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Runs before the pause check, so gravity is reset every frame even while paused.
        PlayerGravity(gravitydown);
        
        // Positions are sampled every frame. Move uses them for the flat distance to the girl and
        // the hand-shake effect position.
        m_PlayerPos = m_Player.transform.position;                                  //playerの位置取得
        m_GirlPos = m_Girl.transform.position;                                      //girlの位置取得


        switch (m_PlayerPause)
        {
            case PlayerPause.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;
                CustomRigidFreese();
                break;
            case PlayerPause.NOPAUSE:
                DefaultRigidFreese();
                // Each case runs once per frame. In the WATER case PlayerBullet.Water runs instead
                // of Move, and it returns both states to PLAY and MOVE when its timer ends.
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
                case PlayerState.BOSSFAINAL:

                    Bossfinal();

                    break;
                }
                break;

        }
    }

    /// <summary>
    /// The physics-side machine. Other code sets m_PlayerMoveState: Dead sets DEATH, Down sets
    /// DOWN, WaterGun sets WATER_NOMOVE, and Down or Water sets it back to MOVE. Every case except
    /// MOVE and DOWN only zeroes the velocity.
    /// </summary>
    void FixedUpdate()
    {
        switch (m_PlayerPause)
        {
            case PlayerPause.PAUSENOW:
                m_Rigidbody.velocity = startVelocity;
                CustomRigidFreese();
                break;
            case PlayerPause.NOPAUSE:
                DefaultRigidFreese();
                switch (m_PlayerMoveState)
                {
                    case PlayerMoveState.IDLE:
                        Idle();
                    break;
                    case PlayerMoveState.MOVE:
                        Move2();
                        break;
                    case PlayerMoveState.DOWN:
                        DownTwo();
                    break;
                    case PlayerMoveState.DEATH:
                        Death();
                    break;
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

    /// <summary>
    /// 何もしないState
    /// </summary>
    void Idle()
    {
        m_Rigidbody.velocity = startVelocity;

    }

    /// <summary>
    /// 移動関連
    /// </summary>
    void Move2()
    {
        // Clears the NoWork animation about 0.1 s into PLAY after a shot, since WaterGun zeroed
        // the counter and Move adds 0.1 per second.
        if(noworkCounter >= 0.01f) 
        {
            m_Animator.SetBool("NoWork", false);
        }
        

        if (m_PlayerCamera.slerpCounter <= 0)                                               //カメラのカウンターが0になったら
        {
            resetRotation = Quaternion.LookRotation(transform.forward, transform.up);
        }
        // Example: after two BossDamageCounter calls, case 2 sets BossIsState, sets ColorCount to
        // 2 and moves at moveSpeed_3 (1.2 by default). A third call lands in default and uses
        // moveSpeed again.
        switch (bossdamagecounter)                                                            //プレイヤーが受けているダメージ量によって処理を変える
        {
            case 0:                                                                           //ダメージなし
                MoveProcess(moveSpeed);
                break;
            case 1:                                                                           //軽傷
                m_Animator.SetBool("BossOneState", true);
                MoveProcess(moveSpeed_2);
                ColorCount = 1;
                break;
            case 2:                                                                           //重傷
                m_Animator.SetBool("BossIsState", true);
                MoveProcess(moveSpeed_3);
                ColorCount = 2;
                break;
            default:                                                                          //★ミスった時用
                MoveProcess(moveSpeed);
                break;
        }                           
    }

    void Move()
    {

        // At time scale 0 the velocity is zeroed, but the rest of Move still reads input and
        // checks.
        if (Time.timeScale == 0)
        {
            m_Rigidbody.velocity = startVelocity;
        }



        // Only PLAY frames advance this counter, so the NoWork delay in Move2 counts only time
        // spent in PLAY.
        noworkCounter += 0.1f * Time.deltaTime;

        switch (m_KeepHandState)
        {
            case KeepHandState.KEEP:

                break;
            case KeepHandState.NOKEEP:

                break;

        }

        // WaterGun may switch both states to WATER here. The rest of Move still finishes this
        // frame, and from the next frame Update calls Water instead.
        playerBullet.WaterGun();                                                    //水鉄砲呼び出し

        EnemysState();                                                              //EnemysStateメソッド呼び出し

        // Zeroing these on every PLAY frame makes each later Down and DownTwo start their timing
        // from 0.
        downCounter = 0;                                                            //カウンター初期化
        downEndCounter = 0;

        m_Animator.SetBool("Release", false);                                       //Release animation false

        // WaterGun above reads isWater before this line clears it, so the flag is false after
        // every Move call.
        playerBullet.isWater = false;                                               //isWaterが無限に作られないようにfalse

        // The height is dropped, so only XZ counts. Example: girl at (1,0,1) and player at (0,5,0)
        // gives √2 ≈ 1.41, which is within the 1.5 hand range.
        distance = Vector3.Distance(new Vector3(m_GirlPos.x, 0, m_GirlPos.z),
                                             new Vector3(m_PlayerPos.x, 0, m_PlayerPos.z));//プレイヤーと女の子の距離を計算


        // The inputs give the direction; MoveProcess scales it by the speed in units per second.
        moveX = Input.GetAxis("Horizontal");         //キー入力に応じてスピードが変わる
        moveZ = Input.GetAxis("Vertical");


        // The stick moves the player when no key does (see MoveProcess), and is used for the
        // knock-back in DownTwo.
        L_stickX = Input.GetAxis("LeftStickX");
        L_stickY = Input.GetAxis("LeftStickY");

        velocity = new Vector3(L_stickX, 0, L_stickY);




        // && binds tighter than ||, so this reads as (F pressed, within 1.5 and not being dragged)
        // or (ButtonB pressed with the same two conditions).
        if(Input.GetKeyDown(KeyCode.F) && distance <= 1.5f && !m_EnemyManager.DraggingGirl || Input.GetButtonDown("ButtonB") && distance <= 1.5f && !m_EnemyManager.DraggingGirl)                                                                 //キーを押した時
        {
            // While a DirectionCamera object reports IsDirectionBetween, the return skips the
            // toggle and also the rest of Move for this frame.
            if(GameObject.Find("DirectionCamera") != null && GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>().IsDirectionBetween)
            {
                return;
            }
            
            SoundMgr.GetInstance().PlaySE(SENumbers.CONNECTHAND, false); // 手をつなぐ音
            // ikActive and playerhandkeep flip together. ikActive is the one that the speed
            // scaling, IK and collision code below read.
            ikActive = !ikActive;                                                   //true,falseを反転
            playerhandkeep = !playerhandkeep;                                       //手を繋いでいるかを反転
            
            // Marks the hand tutorial as done only when the toggle has just taken the hand, not
            // when it drops it.
            if (m_TutorialManager.GIRLHANDTUTORIAL && ikActive)
            {
                TutorialDemo = true;
            }
        }

        if(distance <= 1.5f)
        {
            handChack = true;
        }
        else
        {
            handChack = false;
        }
        
        // Push is on the R key only. The Push state leaves again as soon as the enemy's moveState
        // is not Drag.
        if (Input.GetKeyDown(KeyCode.R) && distance <= 1)                           //Rを押した時
        {
            m_PlayerState = PlayerState.PUSH;                                       //プレイヤーステートをpushactionに変える

        }

        // Scales the raw axes before FixedUpdate uses them. With a full key press and default
        // values, holding hands gives 1 × 0.9 × 2.5 = 2.25 units per second in MoveProcess, and
        // not holding gives 1 × 1.1 × 2.5 = 2.75.
        if (ikActive)                                                               //trueになったら
        {
            handShakeEffectCounter += 0.1f;

            moveX = moveX * keepSpeed;                                              //通常より遅くする
            moveZ = moveZ * keepSpeed;
            L_stickX = L_stickX * keepSpeed;
            L_stickY = L_stickY * keepSpeed;

            // The counter goes 0.1, 0.2, … per frame from 0, so only the first frame after taking
            // the hand passes this test. The sound and effect play once per take, and the else
            // branch resets the counter for the next one.
            if (handShakeEffectCounter <= 0.1f)
            {
                m_AudioSource.PlayOneShot(sound01);
                Instantiate(m_HandShakeEffect, m_PlayerPos + new Vector3(0,0.1f,0), transform.rotation);
            }
        }
        else                                                                        //それ以外の場合
        {
            moveZ = moveZ * nokeepSpeed;                                            //通常に戻る
            moveX = moveX * nokeepSpeed;
            L_stickX = L_stickX * nokeepSpeed;
            L_stickY = L_stickY * nokeepSpeed;
            handShakeEffectCounter = 0;
        }

        if (m_Rigidbody.velocity.magnitude > 0.1f)
        {
        }




        // Walk_Run gets the actual Rigidbody speed, or 0 below 0.5, so the animation follows real
        // movement rather than input.
        if (m_Rigidbody.velocity.magnitude >= 0.5f)                                   //速度が0.5fより大きい（動いていることを条件とする）
        {
            m_Animator.SetFloat("Walk_Run", m_Rigidbody.velocity.magnitude);        //Magnitudeは速度/animationに連動させる（とりあえず）

            playerRunChack = true;                                                  //EnemyAlphaで使用

        }
        else                                                                        //それ以外の場合
        {
            m_Animator.SetFloat("Walk_Run", 0);                                //Magnitudeは速度/animationに連動させる（とりあえず）
            playerRunChack = false;
        }


        // The footstep object plays from 1.0 units per second, higher than the 0.5 walk threshold
        // above.
        if(m_Rigidbody.velocity.magnitude >= 1.0f)                                       //移動している時は移動音を再生
        {
            if(objectcheck)
            {
                m_PlayerRunSound.SetActive(true);
            }
        }else
        {
            // Because GameObject.Find skips inactive objects, this only succeeds while the
            // footstep object is on, so SetActive(false) runs once per stop.
            if(GameObject.Find("PlayerRunSound") != null)
            {
                m_PlayerRunSound.SetActive(false);
            }
        }            


        // When the girl reports she is down, the player is released and takes the DOWN path
        // through Down and DownTwo.
        if(s_Girl._GirlDownCheck)
        {
            m_Animator.SetBool("Release", true);                                    //放されるanimation
            m_PlayerState = PlayerState.DOWN;                                       //自身をDOWNに


        }

    }        

    /// <summary>
    /// プレイヤーに飲み込まれるステート（処理はEnemyやEnemy_Redにて）
    /// </summary>
    void GirlHelp()
    {
        // Keeps the player still during the GIRLHELP state, the same as the NR_GIRLHELP physics
        // state does.
        N_GirlHelp();
    }



    /// <summary>
    /// Runs on every DEAD frame. The collision handlers or Kill set deathCheck and the Death
    /// animation before switching to DEAD.
    /// </summary>
    void Dead()
    {
        if (objectcheck)
        {
            m_PlayerRunSound.SetActive(false);
        }

        // The physics state DEATH zeroes the velocity each step, and the camera state STOP halts
        // the camera.
        m_PlayerMoveState = PlayerMoveState.DEATH;

        m_PlayerCamera.m_CameraState = CameraState.STOP;

        if(deathCheck)
        {

            if (!isDeath)
            {
                deathEffectCounter += 0.1f * Time.deltaTime;
            }

            // The counter rises 0.1 per second, so this window is about 0.1 to 0.2 s after dying.
            // Setting isDeath stops the counter, so sound02 plays once.
            if(deathEffectCounter >= 0.01f && deathEffectCounter <= 0.02f)
            {
                deathEffectCounter = 0;
                isDeath = true;
                m_AudioSource.PlayOneShot(sound02);
            }
        }
    }

    /// <summary>
    /// Shows the Help animation for each frame the enemy drags the girl. If the enemy is not in
    /// Drag, it returns to PLAY on the same frame.
    /// </summary>
    void Push()
    {
        m_Animator.SetBool("Help", true);                                           //助けるモーション

        if (m_Enemy.moveState != MoveState.Drag)                                    //MoveStateがdargじゃなくなったら
        {
            m_Animator.SetBool("Help", false);                                      //助けるモーションをとめて
            m_PlayerState = PlayerState.PLAY;                                       //戻る。
        }
    }

    /// <summary>
    /// Runs on every DOWN frame. Setting the DOWN move state hands the physics to DownTwo until the
    /// recovery below.
    /// </summary>
    void Down()
    {
        m_PlayerMoveState = PlayerMoveState.DOWN;                                   //移動状態をDowtに。

        // The counter rises 0.1 per second. The 0.1 and 0.2 marks fall about 1 s and 2 s in, and
        // recovery comes at 0.41, about 4.1 s. Each sound starts on the frame its mark is passed.
        downCounter += 1 * 0.1f * Time.deltaTime;

        if (downCounter >= 0.1f && downCounter - 0.1f * Time.deltaTime < 0.1f)
        {
            m_AudioSource.clip = m_PlayerSound.sounds[0];
            m_AudioSource.Play();
        }

        if(downCounter >= 0.2f && downCounter - 0.1f * Time.deltaTime < 0.2f)
        {
            m_Animator.SetBool("Release", false);

            m_AudioSource.clip = m_PlayerSound.sounds[1];
            m_AudioSource.Play();
        }
		
        // From 0.4 onward the walk blend is forced to 0, just before recovery at 0.41.
        if(downCounter >= 0.4f)
        {
            m_Animator.SetFloat ("Walk_Run", 0f); 
        }

        // Recovery returns both machines to their moving states and stops the down sound. Move
        // then zeroes downCounter and downEndCounter on the next frame.
        if (downCounter >= 0.41f)                                                    //放されている状態を0.41秒に。
        {

            m_PlayerMoveState = PlayerMoveState.MOVE;                               //MoveStateを元に戻し
            m_PlayerState = PlayerState.PLAY;                                       //PlayerMoveStateを元に戻す
            m_AudioSource.Stop();
        }

    }


    /// <summary>
    /// The physics side of DOWN: a short knock-back opposite the last stick input, then standing
    /// still until Down recovers.
    /// </summary>
    void DownTwo()
    {
        m_Rigidbody.velocity = startVelocity;   

        // Rises 0.1 per second; Move resets it to 0.
        downEndCounter += 1 * 0.1f * Time.deltaTime;

        Vector3 forward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;

        Vector3 leftstick = forward * L_stickY + Camera.main.transform.right * L_stickX;

        // The velocity was zeroed above, so the x term is 0. Example: the stick held fully forward
        // while not holding hands left L_stickY at 1.1, so this gives -forward × 1.1 plus 2
        // upward. With no stick input, it is a straight hop of 2.
        m_Rigidbody.velocity = -leftstick + new Vector3(m_Rigidbody.velocity.x, 2, 0f);

        // At 0.05, about 0.5 s in, the knock-back ends and the player stays still for the rest of
        // DOWN.
        if (downEndCounter >= 0.05f)
        {
            m_Rigidbody.velocity = startVelocity;
        }
    }

    /// <summary>
    /// Holds the player in place through the DEATH physics state.
    /// </summary>
    void Death()
    {
        m_Rigidbody.velocity = startVelocity;
    }

    /// <summary>
    /// Holds the player in place while the water gun fires.
    /// </summary>
    void Water_NoMove()
    {
        m_Rigidbody.velocity = startVelocity;
    }
    void N_GirlHelp()
    {
        m_Rigidbody.velocity = startVelocity;
    }

    /// <summary>
    /// ボスのダメージをプレイヤーの場所に教えている
    /// これがないとプレイヤーが受けているダメージが分からない
    /// </summary>
    public void BossDamageCounter()
    {
        // Each call raises the damage level by one. Move2 reads it on every physics step, so the
        // new speed applies at once.
        bossdamagecounter++;
    }

    /// <summary>
    /// The first test reduces to: tag Enemy or EnemyTutorial, hand not held, and state PLAY or
    /// WATER, which kills the player. It leaves ikActive as it was, so the second test, which needs
    /// the hand held, cannot also run for the same hit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if((collision.gameObject.tag == "Enemy" && !ikActive && m_PlayerState == PlayerState.PLAY)||                        //ikアクティブがactiveでない且つ移動状態。   
            (collision.gameObject.tag == "Enemy" && !ikActive && m_PlayerState == PlayerState.WATER) ||                      //ikアクティブがactiveで無い且つ水鉄砲状態
            (collision.gameObject.tag == "EnemyTutorial" && !ikActive && m_PlayerState == PlayerState.PLAY)||               //チュートリアル状態の処理
            (collision.gameObject.tag == "EnemyTutorial" && !ikActive && m_PlayerState == PlayerState.WATER))               
        {
            m_Animator.SetBool("Death", true);                                  //Deathanimation true
            deathCheck = true;                                                  //死亡判定true
            m_PlayerState = PlayerState.DEAD;                                   //死んでいる

        }
         // Only the Enemy tag releases the hand, in any state, while no enemy is marked visible
         // and either of the two alpha enemies is not Visible.
         if ((collision.gameObject.tag == "Enemy" && ikActive && !enemyVisible && m_EnemyAlpha.visibleState != VisibleState.Visible ) ||               //EnemyのVisibleStateがVisibleになっていない
             (collision.gameObject.tag == "Enemy" && ikActive && !enemyVisible && m_EnemyAlpha_Tutorial.visibleState != VisibleState.Visible))             //EnemyTutorialのVisibleStateがVisibleになっていない
        {
            m_Animator.SetBool("Release", true);                                //放される
            ikActive = false;                                                   //他ifが動いたらいけない             
            m_PlayerState = PlayerState.DOWN;                                   //死んでいる判定にする

            
        }
    }


    /// <summary>
    /// Playerが死ぬだけ
    /// </summary>
     void Kill()
    {
        // Kills the player unconditionally, with no tag, hand or state checks, and plays the death
        // sound at once.
        m_Animator.SetBool("Death", true);                  //死んでいる時のAnimation再生
        m_AudioSource.PlayOneShot(sound02);
        deathCheck = true;                                  //死んでいる判定
        m_PlayerState = PlayerState.DEAD;                   //死んでいる

    }

    /// <summary>
    /// Sets the BossFinal animation on each frame of the BOSSFAINAL state and keeps the state
    /// there.
    /// </summary>
    void Bossfinal()
    {
        m_Animator.SetBool("BossFinal", true);
        m_PlayerState = PlayerState.BOSSFAINAL;

    }

    /// <summary>
    /// プレイヤーの反応を制御するメソッド
    /// 敵とぶつかると死ぬ or つながれていると聞かれる
    /// </summary>
    public void CollideReact()
    {
        // Does what OnCollisionEnter does, but with no tag or visibility checks. It also plays the
        // death sound at once.
        if (!ikActive && m_PlayerState == PlayerState.PLAY ||                        //ikアクティブがactiveでない且つ移動状態。   
            !ikActive && m_PlayerState == PlayerState.WATER)                      //ikアクティブがactiveで無い且つ、水鉄砲状態              
        {
            m_Animator.SetBool("Death", true);                                  //Deathanimation true
            m_AudioSource.PlayOneShot(sound02);
            deathCheck = true;                                                  //死亡判定true
            m_PlayerState = PlayerState.DEAD;                                   //死んでいる

        }
        // When the hand is held, any contact releases it and sends the player DOWN, whatever the
        // current state is.
        if (ikActive)   
        {

            m_Animator.SetBool("Release", true);                                //放される
            ikActive = false;                                                   //他ifが動いたらいけない             
            m_PlayerState = PlayerState.DOWN;                                   //死んでいる判定にする

        }
    }



    /// <summary>
    /// 敵が実体化しているかどうか
    /// </summary>
    void EnemysState()             
    {
        // Called from Move, so the roughly 10 s visibility window only counts down during PLAY
        // frames.
        if (enemyVisible)                                                       //実体化しているとき
        {
            visibleCounter += 0.1f *  Time.deltaTime;                           //実体化カウンター加算
            if (visibleCounter >= 1)                                            //Enemyの実体化時間を超えた時
            {
                enemyVisible = false;                                           //実体化をfalseにし、次のフラグをたてれる
                visibleCounter = 0;                                             //カウンター0
            }
        }
    }
    /// <summary>
    /// カメラの方向に沿って移動する処理
    /// </summary>
    /// <param name="speed">A velocity in units per second: the physics step applies the time.</param>
    void MoveProcess(float speed)
    {
        // Nothing happens while the PlayerCamera object is inactive, and the velocity keeps its
        // previous value.
        if(g_PlayerCamera.activeSelf)
        {
            // Flattening before normalizing keeps the full speed when the camera tilts. Example: a
            // camera facing (0, -0.71, 0.71) gives a forward of (0, 0, 1).
            Vector3 forward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;        //カメラのz軸方向

            Vector3 leftstick = forward * L_stickY + Camera.main.transform.right * L_stickX;                               //方向に入力を反映

            Vector3 moveInput = forward * moveZ + Camera.main.transform.right * moveX;
            // Either input moves and turns the player: an idle one takes the other's direction.
            if (leftstick == Vector3.zero) leftstick = moveInput;
            if (moveInput == Vector3.zero) moveInput = leftstick;

            // Looks stepDistance ahead of SlopeRayPoint on the Terrain layer only. On a miss, the
            // last else keeps the gravity's vertical speed.
            if (Physics.Linecast(m_SlopeRayPoint.position, //始点
                          (m_SlopeRayPoint.position + m_SlopeRayPoint.forward * stepDistance),         //終点
                            out slopeHit,
                            LayerMask.GetMask(new string[] { "Terrain" })))
            {
                if (Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) <= slopeLimit || Vector3.Angle(m_Rigidbody.transform.up, slopeHit.normal) > slopeLimit && !Physics.Linecast(m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0),       //始点
                                                                       m_Rigidbody.transform.position + new Vector3(0, 0.3f, 0) + m_Rigidbody.transform.forward * slopeDistance,         //終点
                                                                        LayerMask.GetMask(new string[] { "Terrain" })))
                {
                    // Three lines of headDistance from the head, forward, right and left. All
                    // three must hit Terrain to keep the plain gravity path.
                    if (Physics.Linecast(m_headRayPoint.position,                                    //斜度のレイ始点
                                                                       (m_headRayPoint.position + m_headRayPoint.forward * headDistance),      //行く時の始点（終点？）
                                                                            out headHit, LayerMask.GetMask("Terrain")) &&                           //head:前

                        Physics.Linecast(m_headRayPoint.position,                                    //headの座標
                                                                       (m_headRayPoint.position + m_headRayPoint.right * headDistance),            //終点
                                                                           out headHit, LayerMask.GetMask("Terrain")) &&                           //head:右

                        Physics.Linecast(m_headRayPoint.position,                                    //headの座標
                                                                       (m_headRayPoint.position + -m_headRayPoint.right * headDistance),           //終点
                                                                           out headHit, LayerMask.GetMask("Terrain")))                             //head:左
                    { 
                       
                        //明らかに上り坂でx軸方向からの移動の場合

                        m_Rigidbody.velocity = leftstick * speed + new Vector3(0, m_Rigidbody.velocity.y, 0);
                        // Each pair of assignments keeps only the second: the keys' direction, or
                        // the stick's when no key is pressed.
                        m_Rigidbody.velocity = moveInput * speed + new Vector3(0, m_Rigidbody.velocity.y, 0);
                    }
                    else
                    {
                        // The second line reads the velocity the first one wrote, so the extra 0.3
                        // carries through, and the vertical speed rises 0.3 per physics step while
                        // this branch runs.
                        m_Rigidbody.velocity = leftstick * speed + new Vector3(0, m_Rigidbody.velocity.y + 0.3f, 0);     //この値を加算をしないようにする　velocity = 速さ
                        m_Rigidbody.velocity = moveInput * speed + new Vector3(0, m_Rigidbody.velocity.y, 0);     //この値を加算をしないようにする
                    } 
                }
                else
                {
                    // A steep, blocked surface ahead: the vertical part comes only from the input,
                    // so the current vertical speed is dropped.
                    m_Rigidbody.velocity = leftstick * speed;
                    m_Rigidbody.velocity = moveInput * speed;
                }
            }
            else
            {
                m_Rigidbody.velocity = leftstick * speed + new Vector3(0, m_Rigidbody.velocity.y, 0);              //ベロシティで移動（重力も存在している）
                m_Rigidbody.velocity = moveInput * speed + new Vector3(0, m_Rigidbody.velocity.y, 0);
            }

            // An idle input has taken the other's direction above, so LookRotation never gets a zero
            // vector. The second Slerp runs after the first, so the keyboard direction wins.
            if (leftstick != Vector3.zero || moveInput != Vector3.zero)                                                 //入力値が0でない時に向きを変える
            {
                // The Slerp fraction is quaternionSpeed × deltaTime. With 0.2 and a 0.02 s physics
                // step, each call turns 0.004 of the remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(leftstick),      //なめらかに向かせる時の補間
                                            quaternionSpeed * Time.deltaTime);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveInput),
                                            quaternionSpeed * Time.deltaTime);
            }

            // These lines draw the slope and head checks in the Scene view with the same start
            // points and lengths as the casts above.
            Debug.DrawLine(m_SlopeRayPoint.position,                               //始点
                          (m_SlopeRayPoint.position + m_SlopeRayPoint.forward * stepDistance), Color.red,
                          0, true);

            Debug.DrawLine(m_headRayPoint.position,                                                                                 //始点
                                                   (m_headRayPoint.position + m_headRayPoint.forward * headDistance), Color.red, 0, true);//終点
            Debug.DrawLine(m_headRayPoint.position,                                                                                 //始点
                                                   (m_headRayPoint.position + m_headRayPoint.right * headDistance), Color.red, 0, true);//終点

            Debug.DrawLine(m_headRayPoint.position,                                                                                 //始点
                                                   (m_headRayPoint.position + -m_headRayPoint.right * headDistance), Color.red, 0, true);//終点
        }




    }


    /// <summary>
    /// Used while not paused: only rotation is frozen, so physics moves the body and the code alone
    /// turns it.
    /// </summary>
    void DefaultRigidFreese()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |              //剛体を固定している
                                  RigidbodyConstraints.FreezeRotationY |    
                                  RigidbodyConstraints.FreezeRotationZ; 
                                  
    }
    /// <summary>
    /// Used while paused: position and rotation are both frozen, alongside the zeroed velocity.
    /// </summary>
    void CustomRigidFreese()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionX |                                                  //剛体を固定している
                                  RigidbodyConstraints.FreezePositionY |    
                                  RigidbodyConstraints.FreezePositionZ |    
                                  RigidbodyConstraints.FreezeRotationX |    
                                  RigidbodyConstraints.FreezeRotationY |        
                                  RigidbodyConstraints.FreezeRotationZ;
    }

    void PlayerGravity(float down)
    {
        // The argument is negative, so deltaTime / down is a small negative number. Example: down
        // -50 and deltaTime 0.02 gives -50 + 0.0004 = -49.9996 for the world gravity.
        down -= Time.deltaTime / down;
        Physics.gravity = new Vector3(0, down, 0);
    }



    void OnAnimatorIK()
    {
        // The right-hand IK is applied only while the hand is held and pushAction is false. On any
        // other pass no IK goal is set, so the hand follows the animation.
        if(ikActive && pushAction == false) //ikActive
        {
            if (!m_Animator) { return; }

            

            // m_RightHand is set in the inspector to the girl's hand. Full position and rotation
            // weights pin the player's right hand onto it.
            if (m_RightHand != null)
            {
                //RightHand
                m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_RightHand.rotation);
            }
            
        }
    }
}
