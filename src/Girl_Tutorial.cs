/*
 * Drives the tutorial girl through the state in m_GirlState, running one state method per Update.
 * IDLE loops a cry clip and later turns on the rain object. KEEP plays a clip once, trails and
 * faces the player, and feeds the Run and Speed animator values. DEATH plays a sound once and sets
 * the Death bool. The player script's ikActive flag switches IDLE and KEEP, and OnAnimatorIK pins
 * her left hand to m_LeftHand while that flag is true.
 */
using UnityEngine;
public class Girl_Tutorial : MonoBehaviour
{
    /// <summary>
    /// Zeroed every IDLE frame and incremented every KEEP frame, so GirlFlashSwitch fires only on
    /// the first KEEP frame after an IDLE frame.
    /// </summary>
    private float flashCounter;

    /// <summary>
    /// Grows only in Keep, at 0.1 per second, and nothing here resets it, so the stop and clip-swap
    /// checks pass only in about the first 0.1 seconds of total KEEP time.
    /// </summary>
    private float ninicounter;

    /// <summary>
    /// Grows 0.1 per second in IDLE and is zeroed by Keep. For example, the cry starts when it is
    /// between 0.1 and 0.2, which is 1 to 2 seconds into IDLE.
    /// </summary>
    private float crycounter; 

    /// <summary>
    /// Zeroed in Keep, so the rain appears only after 2 seconds of IDLE (0.2 at 0.1 per second)
    /// since the last KEEP frame.
    /// </summary>
    private float bgmcounter;
    
    private float runcounter;
    
    
    private bool deathCheck;

    public bool _GirlDeathCheck { get { return deathCheck; } }

    private bool downCheck;

    public  bool _GirlDownCheck { get { return downCheck; } }

    /// <summary>
    /// Once this is true, after the first cry or any KEEP frame, Idle does not start the cry again,
    /// because nothing here clears it.
    /// </summary>
    private bool iscry;
 
    private Transform m_PlayerObj;
    private GameObject m_rain;

    private Player_Tutorial m_PlayerSC;

    private Enemy m_EnemySC;

    private GirlFlash m_GirlFlash;

    private Rigidbody m_Rigidbody;

    private GirlSound m_GirlSound;

    public GirlState_T m_GirlState;

    [Header("IK")]
    protected Animator m_Animator;

    [Header("プレイヤーのRightHandsを入れる")]
    public Transform m_LeftHand;

    private GameObject m_Player;

    [Header("サウンド")]
    //死ぬ余韻
    [SerializeField]
    AudioClip sound01;

    private AudioSource m_AudioSource;

    //女の子が止まる音
    [SerializeField]
    AudioClip sound02;

    /// <summary>
    /// Multiplied by Time.deltaTime before it reaches SmoothDamp. With 1.0 at 60 fps, the smoothing
    /// time is about 0.017 seconds.
    /// </summary>
    public float smoothTime = 1.0f;

    //追従する位置
    [SerializeField] Vector3 GirlPos = new Vector3(2.4f, 0.0f, -1.88f);

    //敵の位置への移動できるスピード
    private Vector3 velocity = Vector3.zero;

    //プレイヤーのスピード
    private Vector3 startVelocity = new Vector3(0.0f, 0.0f, 0.0f);

    // Start is called before the first frame update
    void Start()
    {
        //プレイヤーを見つける->追従移動
        m_PlayerObj = GameObject.FindGameObjectWithTag("Player").transform;

        m_Player = GameObject.Find("Player_Tutorial");

        // Start dereferences the rain object immediately and Keep uses m_Player, so the scene
        // needs objects with these names as well as a Player-tagged object.
        m_rain = GameObject.Find("rain");

        m_PlayerSC = Object.FindObjectOfType<Player_Tutorial>();

        m_EnemySC = Object.FindObjectOfType<Enemy>();

        m_GirlFlash = Object.FindObjectOfType<GirlFlash>();

        m_GirlState = GirlState_T.IDLE;

        //アニメーター,リジッドボディを取る
        m_Animator = GetComponent<Animator>();

        m_Rigidbody = GetComponent<Rigidbody>();

        m_AudioSource = GetComponent<AudioSource>();

        m_GirlSound = Object.FindObjectOfType<GirlSound>();

        m_rain.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the current state's method runs, so a state change made inside one of them takes
        // effect on the next frame.
        switch (m_GirlState)

        {
            //待機状態
            case GirlState_T.IDLE:

                Idle();

                break;

            //持つ状態
            case GirlState_T.KEEP:

                Keep();

                break;

            //死ぬ状態
            case GirlState_T.DEATH:

                Death();

                break;
        }
    }

    //待機の状態
    void Idle()
    {
        bgmcounter += 0.1f * Time.deltaTime;

        crycounter += 0.1f * Time.deltaTime;

        flashCounter = 0.0f;

        m_Animator.SetBool("Run", false);

        m_Animator.SetBool("IKCheck", false);

        m_Animator.SetBool("CryTutorial", true);

        //持つ状態に移行いつでもできる
        if (m_PlayerSC.ikActive)
        {
            // The rest of Idle still runs this frame, so its cry and rain checks apply once more
            // before Keep takes over.
            m_GirlState = GirlState_T.KEEP;
        }

        if (crycounter >= 0.1f && crycounter <= 0.2f && iscry == false)
        {
            //ループ
            m_AudioSource.loop = true;

            //sounds[0]を鳴らす
            m_AudioSource.clip = m_GirlSound.sounds[0];

            m_AudioSource.Play();

            iscry = true;
        }

        // Wraps after 50 seconds of IDLE. The cry window above then reopens, but iscry already
        // blocks it.
        if (crycounter >= 5.0f)
        {
            crycounter = 0.0f;
        }

        //チュートリアル
        if (bgmcounter >= 0.2f)
        {
            // Nothing here deactivates the rain again, so it stays on after the first time it
            // appears.
            m_rain.SetActive(true);
        }
    }

    //持つ状態
    void Keep()
    {
        crycounter = 0.0f;

        iscry = true;

        m_AudioSource.loop = false;

        ninicounter += 0.1f * Time.deltaTime;

        if (ninicounter >= 0.0f && ninicounter <= 0.009f)
        {
            m_AudioSource.Stop();
        }

        // Setting sound02 replaces the cry clip; it plays once.
        if (ninicounter <= 0.01f && m_AudioSource.clip != sound02)
        {
            m_AudioSource.clip = sound02;

            m_AudioSource.Play();

        }

        bgmcounter = 0.0f;

        flashCounter++;
        //1しか来なくする
        if (flashCounter <= 1.0f)
        {

            m_GirlFlash.GirlFlashSwitch();

        }

        m_Animator.SetBool("CryTutorial", false);

        m_Animator.SetBool("IKCheck", true);

        //待機状態に戻る
        if (!m_PlayerSC.ikActive)
        {
            m_GirlState = GirlState_T.IDLE;
        }

        //プレイヤーのポジションを取る
        Vector3 playerPos = m_Player.transform.position;

        //プレイヤーのポジションを見る
        transform.LookAt(playerPos);

        //女の子はプレイヤーの横に座る
        Vector3 targetPosition = m_PlayerObj.TransformPoint(GirlPos);

        //プレイヤーは動いているとき
        if (m_PlayerSC.playerRunChack)
        {
            //方向
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime * Time.deltaTime);
        }

        //回転
        if (GirlPos.magnitude > 0f && velocity != Vector3.zero)
        {
            // A zero velocity (before she first moves, or standing) would give LookRotation a
            // zero vector.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(velocity), 0.2f);
        }

        // While the player isn't running, SmoothDamp is skipped, so velocity keeps its last value
        // and the facing and Speed logic below keep using it.
        if (m_PlayerSC.playerRunChack)
        {
            //Speedを数値
            m_Animator.SetBool("Run", true);
        }
        else
        {
            m_Animator.SetBool("Run", false);
        }

        //magnitudeは数値
        if (velocity.magnitude >= 0.1f)
        {
            runcounter += 0.1f;

            if (runcounter >= 10.0f)
            {
                runcounter = 0.0f;
            }
            //Speedを数値
            m_Animator.SetFloat("Speed", velocity.magnitude);
        }
        else
        {
            //Speedを数値
            m_Animator.SetFloat("Speed", 0.0f);
        }
    }

    //死ぬ
    void Death()
    {
        //音を鳴らす: once, on the first DEATH frame
        if (!deathCheck)
            m_AudioSource.PlayOneShot(sound01);

        //死ぬアニメーション
        m_Animator.SetBool("Death", true);

        //当たったら殺す
        deathCheck = true;
    }

    //当たると離れる
    void OnCollisionEnter(Collision collision)
    {
        //敵と当たると見ることできる
        if (collision.gameObject.tag == "Enemy")
        {
            //離れる
            m_PlayerSC.m_Animator.SetTrigger("Release");

            // The next Keep call sees this flag and returns her to IDLE, and OnAnimatorIK stops
            // setting her hand goal.
            m_PlayerSC.ikActive = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "BossDamage")
        {
            // Only the animator bool is cleared. deathCheck and m_GirlState stay as they are, so
            // in DEATH the next Death call sets the bool true again.
            m_Animator.SetBool("Death", false);
        }
    }

    public void CollideReact()
    {

    }

    //IKを始める
    void OnAnimatorIK()
    {
        //IKを制御仕てるかを確認
        if (m_PlayerSC.ikActive)
        {
            if (!m_Animator) return;

            //手
            if (m_LeftHand != null)
            {
                // Weight 1 makes the hand follow m_LeftHand's position and rotation fully rather
                // than blending with the animation.
                m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_LeftHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_LeftHand.rotation);
            }
        }
    }


}
