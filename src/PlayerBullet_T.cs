/*
 * Runs the player's water-gun shot in two steps. WaterGun reads the E key or ButtonA and, when the
 * player is neither holding nor dragging the girl and no shot is running, locks the player into
 * the WATER state. Water, called from elsewhere, times the voice, spawns waterBullet_Prefab at the
 * PlayerBullet object's position and, after works has elapsed, returns the player to PLAY and
 * MOVE. Both counters grow by 0.1 per second.
 */
using UnityEngine;

public class PlayerBullet_T : MonoBehaviour
{   //private変数
    private bool isBullet;
    private bool isWaterShot;//水鉄砲生成タイミング
    private bool isVoice;//鳴き声をサウンド一回だけよびたい
    private GameObject m_PlayerBullet;
    private Vector3 m_PlayerBulletpos;
    private Rigidbody m_Rigidbody;
    private AudioSource m_AudioSource;
    private EnemyManager m_EnemyManager;
    private PlayerSound m_PlayerSound;
    private PlayerTutorialH m_Player;

    private Vector3 stratVelocity = new Vector3(0f, 0f, 0f);

    public float waterCounter;
    private float workcounter;//水鉄砲発射中のクールタイム
    public bool isWater; //水鉄砲発射中の縛り

    public float works;

    public GameObject waterBullet_Prefab;//水鉄砲のプレハブ
    public AudioClip sound01;
    private void Start()
    {
        isWater = false;
        m_Player = FindObjectOfType<PlayerTutorialH>();
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        m_PlayerSound = FindObjectOfType<PlayerSound>();
        m_PlayerBullet = GameObject.Find("PlayerBullet");
        m_Rigidbody = GetComponent<Rigidbody>();
        m_AudioSource = GetComponent<AudioSource>();
    }
    private void Update()
    {
        // Cached each frame; Water spawns the bullet at the position from the latest Update.
        m_PlayerBulletpos = m_PlayerBullet.transform.position;
    }
    public  void WaterGun()
    {
        // && binds tighter than ||, so either input needs the full set of conditions; workcounter
        // is 0 at start and after each finished shot.
        if (Input.GetKeyDown(KeyCode.E) && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false
            && isWater == false && workcounter <= 0 || Input.GetButtonDown("ButtonA") && m_Player.ikActive == false 
            && m_EnemyManager.DraggingGirl == false && isWater == false && workcounter <= 0)
        {
            isWater = true;
            //水鉄砲のworkCountを動かす。
            m_Player.noworkCounter = 0;
            //水鉄砲を撃つ姿勢に切り替える。
            m_Player.m_Animator.SetBool("NoWork", true);
            m_Player.m_Animator.SetBool("WaterGun", true);
            m_Player.m_PlayerState = PlayerStateH.WATER;
            m_Player.m_PlayerMoveState = PlayerMoveStateH.WATER_NOMOVE;
            isBullet = true;
        }
    }
    public void Water()
    {
        if (isWaterShot == false)
        {
            //水鉄砲が発射される(isWaterShotがtrue)の時間からアニメーションが切り替わる。
            waterCounter += 0.1f * Time.deltaTime;
        }
        //発射終了後のWorkカウントと水鉄砲を発射できるタイミング。両方workカウントが共有しています。
        workcounter += 0.1f * Time.deltaTime;
        // 0.02 is reached after 0.2 s at 0.1 per second; isVoice keeps the voice to once per shot.
        if(waterCounter >= 0.02f && waterCounter <= 0.03f && isVoice == false)
        {
            isVoice = true;
            m_AudioSource.PlayOneShot(m_PlayerSound.sounds[3]);
        }
        //水鉄砲発射後のタイミングで水を生成するため、waterカウントをリセットしている。
        // A long frame that jumps past 0.07 still fires.
        if (waterCounter >= 0.06f)
        {
            waterCounter = 0;
            isWaterShot = true;
        }
        //水鉄砲発射タイミングでプレハブを生成。
        if(isWaterShot == true)
        {
            //水鉄砲を発射したらisWaterShotをfalseにしてしまわないとプレハブが永久に生成されてしまう。
            isWaterShot = false;
            m_AudioSource.PlayOneShot(sound01);
            Instantiate(waterBullet_Prefab, m_PlayerBulletpos, transform.rotation);
            m_Player.m_Animator.SetBool("WaterGun", false);
        }
        //workカウントがworksになったら各ステータスをプレイヤーが動ける状態にして
        //waterカウントとworkカウントをリセットする。
        if (workcounter >= works)
        {
            m_Rigidbody.velocity = stratVelocity;
            isBullet = false;
            isVoice = false;
            m_Player.m_PlayerState = PlayerStateH.PLAY;
            m_Player.m_PlayerMoveState = PlayerMoveStateH.MOVE;

            waterCounter = 0;
            workcounter = 0;
        }
    }
}
