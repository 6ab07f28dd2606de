/*
 * Drives the tutorial girl as a three-state machine (IDLE, KEEP, DEATH), with Update picking the
 * handler from m_GirlState every frame. The state follows the player script's ikActive flag:
 * holding her moves her to KEEP, where she faces the player and, while the player runs, is eased
 * toward a point fixed relative to the player; letting go returns her to IDLE. CollideReact
 * (called from outside) and OnCollisionEnter with an enemy both end the hold. OnAnimatorIK pins
 * her left hand to m_LeftHand while she is held.
 */
using UnityEngine;

public class GirlTutorialH : MonoBehaviour
{
    #region プラベ

    private float flashCounter;//消えるタイミング
    private float deathcounter;//死んだとき声
    private float ninicounter;
    private float crycounter;
    private float runcounter;//走るときの音
    private Transform m_PlayerObj;
    private PlayerTutorialH m_PlayerSC;
    private Enemy m_EnemySC;
    private EnemyManager m_EnemyManager;
    private GirlFlash m_GirlFlash;
    private Rigidbody m_Rigidbody;
    private GirlSound m_GirlSound;
    private CapsuleCollider m_CapsuleCollider;
    private GameObject m_Player;
    private GameObject m_RunSound;
    private bool deathCheck;
    private bool downCheck;//ダウン板かどうか
    private bool isDeath;
    private bool objectcheck;
    private bool ninicheck;

    private float smoothTime = 0.02f;
    /// <summary>
    /// Offset in the player's local space; Keep turns it into a world point with TransformPoint, so
    /// she trails at the same spot whichever way the player faces.
    /// </summary>
    [SerializeField] private Vector3 GirlPos = new Vector3(2.4f, 0, -1.88f);
    private Vector3 velocity = Vector3.zero;
    private Vector3 startVelocity = new Vector3(0f, 0f, 0f);
    #endregion

    #region パブ
    public bool _GirlDeathCheck
    {
        get
        {
            return deathCheck;
        }
    }
    public bool _GirlDownCheck
    {
        get
        {
            return downCheck;
        }
    }

    public GirlStateH m_GirlState; //列挙体

    [Header("IK")]
    protected Animator m_Animator;
    [Header("プレイヤーのRightHandsを入れる")]
    public Transform m_LeftHand;

    [Header("サウンド")]
    [SerializeField]
    private AudioClip sound01;
    [SerializeField]
    private AudioClip sound02;
    private AudioSource m_AudioSource;
    #endregion

    #region Generalメソッド

    // Use this for initialization
    void Start()
    {
        m_PlayerObj = GameObject.FindGameObjectWithTag("Player").transform;
        m_Player = GameObject.Find("Player");
        // GirlRunSound is optional; objectcheck records whether it was found, so Keep switches
        // m_RunSound on only when it exists.
        if(GameObject.Find("GirlRunSound") != null)
        {
            objectcheck = true;
            m_RunSound = GameObject.Find("GirlRunSound");
            m_RunSound.SetActive(false);
        }
        
        m_PlayerSC = FindObjectOfType<PlayerTutorialH>();
        m_EnemySC = FindObjectOfType<Enemy>();
        m_GirlFlash = FindObjectOfType<GirlFlash>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        m_GirlState = GirlStateH.IDLE;
        m_Animator = GetComponent<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_AudioSource = GetComponent<AudioSource>();
        m_CapsuleCollider = GetComponent<CapsuleCollider>();
        m_GirlSound = FindObjectOfType<GirlSound>();
    }

    // Update is called once per frame
    void Update()
    {
        ColliderNone();
        switch (m_GirlState)
        {
            case GirlStateH.IDLE:
                Idle();
                break;
            case GirlStateH.KEEP:
                Keep();
                break;
            case GirlStateH.DEATH:
                Death();
                break;
        }
    }
    private void Idle()
    {
        // Counts frames, not seconds: at +0.1 per frame the cry plays when the counter lands in
        // the 4 to 4.1 window, around frame 40, and the reset at 20 repeats this roughly every 200
        // frames.
        crycounter += 0.1f;
        //点滅リセット
        flashCounter = 0;
        ninicounter = 0;
        m_Animator.SetBool("Run", false);
        m_Animator.SetBool("IKCheck", false);
        if (m_PlayerSC.ikActive)
        {
            m_GirlState = GirlStateH.KEEP;
        }
        if(crycounter >= 4f && crycounter <= 4.1f)
        {
            m_AudioSource.PlayOneShot(m_GirlSound.sounds[0]);
        }
        if (crycounter >= 20f)
        {
            crycounter = 0;
        }
    }
    private void Keep()
    {
        // ninicounter was zeroed in Idle, so the first Keep frame brings it to 0.1 and plays
        // sound02; later frames are past 0.1 and stay silent.
        ninicounter += 0.1f;
        if (ninicounter <= 0)
        {
            m_AudioSource.Stop();
        }
        if (ninicounter <= 0.1f)
        {
            m_AudioSource.PlayOneShot(sound02);
        }
        // flashCounter is 1 only on the first Keep frame after Idle, so GirlFlashSwitch fires once
        // per hold.
        flashCounter++;
        if (flashCounter <= 1)
        {
            m_GirlFlash.GirlFlashSwitch();
        }
        m_Animator.SetBool("IKCheck", true);
        if (m_PlayerSC.ikActive == false)
        {
            // Setting IDLE does not return; the rest of Keep still runs this frame, and the
            // release branch below sets the mass and stops the run sound.
            m_GirlState = GirlStateH.IDLE;
        }
        var target = m_Player.transform.position;
        transform.LookAt(target);
        Vector3 targetPosition = m_PlayerObj.TransformPoint(GirlPos);
        if (m_PlayerSC.playerRunChack == true && m_PlayerSC.ikActive == true)
        {
            // Mass 1 while she is led at a run and 200 once released, so a released girl resists
            // physics pushes far more.
            m_Rigidbody.mass = 1;
            if (objectcheck == true)
            {
                m_RunSound.SetActive(true);
            }
            // velocity is written only by this SmoothDamp call, so outside this branch it keeps
            // its last value.
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
        }
        else if (m_PlayerSC.ikActive == false)
        {
            m_Rigidbody.mass = 200;
            if(GameObject.Find("GirlRunSound") != null)
            {
                m_RunSound.SetActive(false);
            }
        }
        // A zero velocity would give LookRotation a zero vector, so standing still leaves her facing
        // the player.
        if (GirlPos.magnitude > 0 && velocity != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(velocity), 0.2f);
        }
        if (m_PlayerSC.playerRunChack == true)
        {
            m_Animator.SetBool("Run", true);
        }
        else
        {
            m_Animator.SetBool("Run", false);
        }
        if (velocity.magnitude >= 0.1f)
        {
            runcounter += 0.1f;
            if(runcounter >= 0.5f && runcounter <= 0.6f)
            {
            }
            if (runcounter >= 10)
            {
                runcounter = 0;
            }
            m_Animator.SetFloat("Speed", velocity.magnitude);
        }
        else
        {
            m_Animator.SetFloat("Speed", 0);
        }
    }
    private void Death()
    {
        if(isDeath == false)
        {
            // Time-based: 0.1 × deltaTime reaches 0.01 after about 0.1 s, when the voice plays;
            // isDeath then stops the counter so the voice is not repeated.
            deathcounter += 0.1f * Time.deltaTime;
        }
        if(deathcounter >= 0.01f && deathcounter <= 0.02f)
        {
            deathcounter = 0;
            isDeath = true;
            m_AudioSource.PlayOneShot(sound01);
        }
        // These are set on every DEATH frame; other scripts read deathCheck through
        // _GirlDeathCheck.
        m_Animator.SetBool("Death", true);
        deathCheck = true;
    }
    private void ColliderNone()
    {
        if( m_EnemyManager.DraggingGirl == true)
        {
            // As a trigger the capsule receives no OnCollisionEnter, so an enemy touching her
            // cannot end the hold while she is being dragged.
            m_CapsuleCollider.isTrigger = true;
        }
        else
        {
            m_CapsuleCollider.isTrigger = false;
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            //触っても回復してしまっていたので回復状態を解除するトリガーを引いた
            m_PlayerSC.m_Animator.SetTrigger("Release");
            m_PlayerSC.ikActive = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "BossDamage")
        {
            // Leaving a BossDamage trigger clears only the animator's Death flag; m_GirlState is
            // not changed here.
            m_Animator.SetBool("Death", false);
        }
    }
    /// <summary>
    /// Two outcomes, depending on whether she is held: if not, she enters DEATH and the player's
    /// movement goes to IDLE; if she is, the player is set to DOWN and the hold is released.
    /// </summary>
    public void CollideReact()
    {
        if (m_PlayerSC.ikActive == false)
        {
            //触った際に女の子が触ったことのリアクション
            m_GirlState = GirlStateH.DEATH;
            m_PlayerSC.m_PlayerMoveState = PlayerMoveStateH.IDLE;
        }
        else if (m_PlayerSC.ikActive == true)
        {
            m_PlayerSC.m_Animator.SetBool("Release", true);
            m_PlayerSC.m_PlayerState = PlayerStateH.DOWN;
            m_PlayerSC.ikActive = false;
        }
    }
    void OnAnimatorIK()
    {
        // Unity calls this during the IK pass; the hand is pinned only while she is held and not
        // during pushAction, and otherwise the animation's own hand pose stands.
        if (m_PlayerSC.ikActive == true)
        {
            if (!m_PlayerSC.pushAction)
            {
                if (!m_Animator)
                {
                    return;
                }
                if (m_LeftHand != null)
                {
                    m_Animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    m_Animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                    m_Animator.SetIKPosition(AvatarIKGoal.LeftHand, m_LeftHand.position);
                    m_Animator.SetIKRotation(AvatarIKGoal.LeftHand, m_LeftHand.rotation);
                }
            }
        }
    }
    #endregion
}
