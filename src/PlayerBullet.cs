/*
 * Runs the player's water gun. On each PLAY frame Player.Move calls WaterGun, which starts a shot
 * on E or ButtonA. During WATER, Player.Update calls Water instead of Move; Water times a voice
 * line, spawns bullets at the PlayerBullet object's position, and gives both player states back
 * when workcounter reaches works.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour {

    bool isBullet;                      //illが一つしか消えないように
    public bool isWater;                //waterを一回使ったときにもう一回使わないようにする（２回目は動くと壊れる）
    bool isWaterShot;
    bool isVoice;
    public float waterCounter;          //bジャブを撃つタイミング
    float workcounter;                  //水鉄砲動作を終了するタイミング。
    public float works;                 //呼ぶ
    Vector3 stratVelocity = new Vector3(0, 0, 0);
    GameObject m_PlayerBullet;
    public GameObject waterBullet_Prefab;            //ビーム発射場所
    Vector3 m_PlayerBulletpos;

    public AudioClip sound01;							//水鉄砲の音

    Rigidbody m_Rigidbody;

	AudioSource m_AudioSource;

    EnemyManager m_EnemyManager;

    PlayerSound m_PlayerSound;

    Player m_Player;
 








    // Use this for initialization
    void Start()
    {
        //　プレイヤーが水鉄砲を使っているかどうか
        isWater = false;





        

        //　Script探索
        m_Player = FindObjectOfType<Player>();                      //player script
        m_EnemyManager = FindObjectOfType<EnemyManager>();
        m_PlayerSound = FindObjectOfType<PlayerSound>();

        //　GameObject探索
        m_PlayerBullet = GameObject.Find("PlayerBullet");



        m_Rigidbody = GetComponent<Rigidbody>();
		
		m_AudioSource = GetComponent<AudioSource>();



    }

    // Update is called once per frame
    void Update()
    {

        // Water uses this position as the spawn point. It is refreshed every frame from the object
        // named PlayerBullet.
        m_PlayerBulletpos = m_PlayerBullet.transform.position;                      //プレイヤー位置



    }

    /// <summary>
    /// PlayerState.WATERへ移行するメソッド
    /// </summary>
    public void WaterGun()
    {

        // Requires the hand to be free, the girl not being dragged, and workcounter at 0, which
        // holds between shots because Water resets it at the end.
        if(Input.GetKeyDown(KeyCode.E) && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false && isWater == false && workcounter <= 0 || Input.GetButtonDown("ButtonA") && m_Player.ikActive == false && m_EnemyManager.DraggingGirl == false && isWater == false && workcounter <= 0)                    //Eキーを押したときかつ手がつなげていない且つEnemyに引っ張られていない且つ水鉄砲が使われていないとき 且つ
        {
            isWater = true;                                     //水鉄砲を使っている

            m_Player.noworkCounter = 0;

            m_Player.m_Animator.SetBool("NoWork", true);

            m_Player.m_Animator.SetBool("WaterGun", true);

            m_Player.m_PlayerState = PlayerState.WATER;         //プレイヤーが水鉄砲を使用中になるやつ

            m_Player.m_PlayerMoveState = PlayerMoveState.WATER_NOMOVE;

            isBullet = true;                                    //水鉄砲が使われている

        }
    }
    public void Water()
    {
        if (!isWaterShot)
        {
            // Both counters rise 0.1 per second while Player.Update calls this each WATER frame.
            waterCounter += 0.1f * Time.deltaTime;
        }

        workcounter += 0.1f * Time.deltaTime;

        // The voice plays once per use, at about 0.2 s. isVoice is cleared only when the use ends.
        if(waterCounter >= 0.02f && waterCounter <= 0.03f && isVoice == false)
        {
            isVoice = true;
            m_AudioSource.PlayOneShot(m_PlayerSound.sounds[3]);
        }

        // About 0.6 s in, one bullet fires, also when a long frame jumps past 0.07.
        if(waterCounter >= 0.06f)
        {
            waterCounter = 0;
            isWaterShot = true;
        }

        // The counter restarts at 0 after a shot, so while workcounter is still below works,
        // another bullet fires about every 0.6 s.
        if (isWaterShot)
        {
            isWaterShot = false;
            m_AudioSource.PlayOneShot(sound01);
                    //ビーム発射位置に作る
            Instantiate(waterBullet_Prefab, m_PlayerBulletpos, transform.rotation);
                    //水鉄砲animation

            m_Player.m_Animator.SetBool("WaterGun", false);
        }



        // Example: works set to 0.1 ends the use after about 1 s. At that point both player states
        // return to PLAY and MOVE, and the counters reset for the next press.
        if (workcounter >= works)
        {
                    //情報初期化（作らなくするため）
            m_Rigidbody.velocity = stratVelocity;

            isBullet = false;
            isVoice = false;

            m_Player.m_PlayerState = PlayerState.PLAY;

            m_Player.m_PlayerMoveState = PlayerMoveState.MOVE;
            
            waterCounter = 0;

            workcounter = 0;
            
        }
    }
}
