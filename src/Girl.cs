/*
 * Drives the girl character through a per-frame state machine of idle, hand-held, death and
 * boss-ending states. Each frame, Update copies the drag result from EnemyManager and switches her
 * capsule between trigger and solid while she is dragged. It then runs the handler for
 * m_GirlState; handlers only assign that field, so a transition takes effect on the next frame.
 * Most transitions read or write the Player component's ikActive flag, which marks whether the two
 * are holding hands. Enemy collisions either release the hold or send her to DEATH, and
 * OnAnimatorIK pins her hand to the player's hand while the hold lasts.
 */
using UnityEngine;

public class Girl : MonoBehaviour
{
    float flashCounter;
    float deathcounter;
    float ninicounter;
    float crycounter;
    float runcounter;
    bool deathCheck;
    bool downCheck;
    bool isDeath;
    bool objectcheck;
    bool ninicheck;
    public bool SceneTradision;
    bool iscry;
    bool isDT;
    bool ninivoice;
    Transform m_PlayerObj;
    Player m_PlayerSC;
    Enemy m_EnemySC;
    EnemyManager m_EnemyManager;
    GirlFlash m_GirlFlash;
    Rigidbody m_Rigidbody;
    GirlSound m_GirlSound;
    CapsuleCollider m_CapsuleCollider;
    DeathTips m_DeathTips;
    public GirlState m_GirlState;

    [Header("IK")]
    protected Animator m_Animator;
    [Header("プレイヤーのRightHandsを入れる")]
    public Transform m_LeftHand;
    GameObject m_Player;
    GameObject m_RunSound;
    public string SceneName;

    [Header("サウンド")]
    [SerializeField]
    private AudioClip sound01;
    [SerializeField]
    private AudioClip sound02;
    private AudioSource m_AudioSource;

    private float smoothTime = 1f; // 妹の遅延加減用
    [SerializeField]
    private Vector3 GirlPos = new Vector3(2.4f, 0f, -1.88f);

    /// <summary>
    /// SmoothDamp reads and writes this across frames, and Keep also uses it for her facing and the
    /// Speed animator value.
    /// </summary>
    private Vector3 velocity = Vector3.zero; // 妹の遅延加減用
    private Vector3 startVelocity = new Vector3(0f, 0f, 0f);

    public bool _GirlDeathCheck
    {
        get { return deathCheck; }
    }

    public bool _GirlDownCheck
    {
        get { return downCheck; }
    }

    /// <summary>
    /// True once EnemyManager reports the drag finished; it is refreshed at the top of every
    /// Update.
    /// </summary>
    public bool IsTakeAwaySister { get; private set; }

    void Start()
    {
        m_PlayerObj = GameObject.FindGameObjectWithTag("Player").transform;
        m_Player = GameObject.Find("Player");

        //タイトル画面でRunSoundがNullになってしまうので対応
        if (GameObject.Find("GirlRunSound") != null)
        {
            // Records that the run sound existed at Start, because it is hidden right after and
            // GameObject.Find only returns active objects.
            objectcheck = true;
            m_RunSound = GameObject.Find("GirlRunSound");
            m_RunSound.SetActive(false);
        }

        m_PlayerSC = FindObjectOfType<Player>();
        m_EnemySC = FindObjectOfType<Enemy>();
        m_GirlFlash = FindObjectOfType<GirlFlash>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        m_GirlState = GirlState.IDLE;
        m_Animator = GetComponent<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        // The audio source comes from whichever object is tagged Girl, not necessarily this
        // component's own object.
        m_AudioSource = GameObject.FindGameObjectWithTag("Girl").GetComponent<AudioSource>();
        m_CapsuleCollider = GetComponent<CapsuleCollider>();
        m_GirlSound = FindObjectOfType<GirlSound>();
    }

    // Update is called once per frame
    void Update()
    {
        //MEMO: プレイヤーのEnemyManagerから相手の手にあるかどうかのチェックを持ってくる
        IsTakeAwaySister = m_EnemyManager.DragEnd;
        //プレイヤーが拾った時に判定を消す
        ColliderNone();
        switch (m_GirlState)
        {
            case GirlState.IDLE:
                Idle();
                break;
            case GirlState.KEEP:
                Keep();
                break;
            case GirlState.DEATH:
                Death();
                break;
            case GirlState.BOSSFINAL:
                BossFinal();
                break;
        }
    }

    //通常時の状態
    private void Idle()
    {
        // The rest of Idle still runs on this frame; the Death handler takes over on the next
        // frame.
        if (IsTakeAwaySister)
        {
            m_GirlState = GirlState.DEATH;
        }
        ninivoice = false;
        m_Animator.SetBool("CryStart", true);
        // Re-armed before the cry window, so the cry starts once in each cycle.
        if (crycounter < 0.1)
            iscry = false;
        // Restores the heavy mass that Keep lowers to 1 while she runs after the player.
        m_Rigidbody.mass = 200f;
        // crycounter grows by 0.1 per second, so the cry window from 0.1 to 0.2 opens 1 s after
        // the count restarts and lasts 1 s, and the count wraps at 5, which is every 50 s.
        crycounter += 0.1f * Time.deltaTime;
        // Zeroing flashCounter and ninicounter here lets Keep flash and play its voice again on
        // the next hold.
        flashCounter = 0.0f;
        ninicounter = 0f;
        m_Animator.SetBool("Run", false);
        m_Animator.SetBool("IKCheck", false);
        //プレイヤーとIKの状態から手が離された時の処理
        if (m_PlayerSC.ikActive)
        {
            m_GirlState = GirlState.KEEP;
        }

        // iscry keeps the cry clip from restarting on later frames inside this window.
        if (crycounter >= 0.1 && crycounter <= 0.2 && !iscry)
        {
            m_AudioSource.loop = true;
            m_AudioSource.clip = m_GirlSound.sounds[0];
            m_AudioSource.Play();
            iscry = true;
        }

        if (crycounter >= 5)
        {
            crycounter = 0;
        }

    }

    //プレイヤーと落ち合った時の処理
    private void Keep()
    {

        if (IsTakeAwaySister)
        {
            m_GirlState = GirlState.DEATH;
        }
        m_Animator.SetBool("CryStart", false);
        // Zeroing crycounter means a later return to Idle sees a count under 0.1, clears iscry and
        // starts the cry cycle from the beginning.
        crycounter = 0;
        iscry = true;
        m_AudioSource.loop = false;
        // ninicounter also grows by 0.1 per second, so Stop is called on each frame for roughly
        // the first 0.09 s of a hold. The clip at sounds[4] is started once, guarded by ninivoice,
        // which Idle clears.
        ninicounter += 0.1f * Time.deltaTime;

        if (ninicounter >= 0f && ninicounter <= 0.009)
        {
            m_AudioSource.Stop();
        }

        if (ninicounter <= 0.2f && !ninivoice)
        {
            m_AudioSource.clip = m_GirlSound.sounds[4];
            m_AudioSource.Play();
            ninivoice = true;
        }

        // Idle zeroes flashCounter, so GirlFlashSwitch fires only on the first Keep frame of each
        // hold.
        flashCounter = flashCounter + 1;

        if (flashCounter <= 1)
        {
            m_GirlFlash.GirlFlashSwitch();
        }

        m_Animator.SetBool("IKCheck", true);
        // When the player lets go she returns to Idle on the next frame; the rest of this frame
        // still runs.
        if (!m_PlayerSC.ikActive)
        {
            m_GirlState = GirlState.IDLE;
        }

        //キープ時の強制見つめる
        Vector3 look = m_Player.transform.position;
        transform.LookAt(look);
        Vector3 targetPosition = m_PlayerObj.TransformPoint(GirlPos);


        //プレイヤーが走ったら追従して走る処理
        if (m_PlayerSC.playerRunChack && m_PlayerSC.ikActive)
        {
            m_Rigidbody.mass = 1f;


            if (objectcheck == true)
            {
                // m_RunSound is only assigned when objectcheck was set in Start.
                m_RunSound.SetActive(true);
            }

            // smoothTime is multiplied by Time.deltaTime, so the smoothing time is one frame long:
            // about 0.017 s at 60 fps. This keeps her close to the target point.
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition,
                ref velocity, smoothTime * Time.deltaTime);
        }
        else if (!m_PlayerSC.ikActive)
        {
            m_Rigidbody.mass = 200f;

            // GameObject.Find only returns active objects, so SetActive is reached only while the
            // run sound is on.
            if (GameObject.Find("GirlRunSound") != null)
            {
                m_RunSound.SetActive(false);
            }
        }
        else
        {
            if (GameObject.Find("GirlRunSound") != null)
            {
                m_RunSound.SetActive(false);
            }
        }

        // Standing still (zero velocity) leaves her facing the player.
        if (GirlPos.magnitude > 0 && velocity != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(
                transform.rotation,
                Quaternion.LookRotation(velocity),
                0.2f);
        }

        if (m_PlayerSC.playerRunChack)
        {
            m_Animator.SetBool("Run", true);
        }
        else
        {
            m_Animator.SetBool("Run", false);
        }
        // velocity is written only by SmoothDamp, so when she is not following it keeps its last
        // value. When bossdamagecounter is 2 or more, any velocity of 0.1 or above sets Speed to a
        // fixed 2.
        if (velocity.magnitude >= 0.1f)
        {

            if (m_PlayerSC.bossdamagecounter >= 2)
            {
                m_Animator.SetFloat("Speed", 2f);
            }
            else
            {
                m_Animator.SetFloat("Speed", velocity.magnitude);
            }
        }
        else
        {
            m_Animator.SetFloat("Speed", 0f);

        }


    }

    //ボス戦終了時の処理
    private void BossFinal()
    {
        m_Animator.SetBool("BossFinal", true);
        m_GirlState = GirlState.BOSSFINAL;
    }

    //アニメーションやサウンドが終わった後リングが切り替わるまでの処理
    private void Death()
    {
        // While isDeath is false, the audio is stopped on each frame and deathcounter climbs by
        // 0.1 per second. sound01 plays about 0.1 s after death begins; resetting the counter and
        // setting isDeath then stop it from playing again.
        m_Animator.SetBool("Death", true);
        if (!isDeath)
        {
            m_AudioSource.Stop();
            deathcounter += 0.1f * Time.deltaTime;
        }
        if (deathcounter >= 0.01f && deathcounter <= 0.02f)
        {
            deathcounter = 0;
            isDeath = true;
            m_AudioSource.PlayOneShot(sound01);
        }
        // deathCheck is read through _GirlDeathCheck and is not cleared anywhere in this class.
        deathCheck = true;
    }

    //EnemyManagerからのドラッグ状態をみてColliderをtrue
    void ColliderNone()
    {
        // While she is dragged the capsule is a trigger, so it does not collide physically and
        // OnCollisionEnter is not called for it.
        if (m_EnemyManager.DraggingGirl)
        {
            m_CapsuleCollider.isTrigger = true;
        }
        else
        {
            m_CapsuleCollider.isTrigger = false;
        }
    }

    //敵キャラと接触した時プレイヤーの手を離す
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            // Clearing ikActive ends the hold; Keep sees this on the next frame and returns her to
            // Idle.
            m_PlayerSC.m_Animator.SetTrigger("Release");
            m_PlayerSC.ikActive = false;
        }



        if (collision.gameObject.tag == "EnemyTutorial")
        {
            // A tutorial enemy kills her whether or not she is held, stops the player and sets the
            // public SceneTradision flag.
            m_GirlState = GirlState.DEATH;
            m_PlayerSC.m_PlayerMoveState = PlayerMoveState.IDLE;
            SceneTradision = true;
            m_RunSound.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "BossDamage")
        {
            // Death() sets this bool again on each frame while in DEATH, so clearing it only lasts
            // when she is in another state.
            m_Animator.SetBool("Death", false);
        }
    }

    //敵キャラと接触した時の状態遷移
    public void CollideReact()
    {
        // Unlike the Enemy branch of OnCollisionEnter, this kills her only when she is not held;
        // when she is held, the player is released and set to DOWN instead.
        if (!m_PlayerSC.ikActive)
        {
            m_GirlState = GirlState.DEATH;
            m_PlayerSC.m_PlayerMoveState = PlayerMoveState.IDLE;

        }
        else if (m_PlayerSC.ikActive)
        {
            m_PlayerSC.m_Animator.SetBool("Release", true);
            m_PlayerSC.m_PlayerState = PlayerState.DOWN;
            m_PlayerSC.ikActive = false;
        }
    }

    //IK処理
    void OnAnimatorIK()
    {
        // Unity only calls OnAnimatorIK when the Animator layer has IK Pass enabled. Full weights
        // pin her right-hand goal exactly to the hand transform assigned in the inspector.
        if (m_PlayerSC.ikActive && !m_PlayerSC.pushAction)
        {
            if (!m_Animator)
            {
                return;
            }

            if (m_LeftHand != null)
            {
                m_Animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
                m_Animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);
                m_Animator.SetIKPosition(AvatarIKGoal.RightHand, m_LeftHand.position);
                m_Animator.SetIKRotation(AvatarIKGoal.RightHand, m_LeftHand.rotation);
            }
        }
    }
}
