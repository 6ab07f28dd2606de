/*
 * Orbits the camera rig around the player and switches it between play, fixed, goal, tutorial-look
 * and stage-two narration views. LateUpdate dispatches on m_CameraState. Play moves the state to
 * TUTORIAL or STAGE2 when the TutorialManager or NareStart flag is raised, and those views return
 * to PLAY once their flag drops. In play the rig follows the player and takes stick and I/J/K/L
 * rotation. It also pulls the child Main Camera in front of terrain, clamps pitch, and can slerp
 * back to a reset rotation. Update only mirrors m_CameraPause into isPauseCheck.
 */
using DG.Tweening; // DOTweenを使用するために必要
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{


    private bool isResset;
    private bool slerpSwitch;// スムーズにカメラを戻すために用意

    [Header("チュートリアルで使うときはtrue")]
    public bool TutorialMode;
    private bool isPauseCheck;//ポーズか確かめる
    private bool isPauseTutorial;
    private bool isPauseDemo;

    [Header("カメラの移動速度")]
    public float moveSpeed;
    private float R_stickX;
    private float R_stickY;

    private float rotX = 15f;
    private float rotY = -90;
    /// <summary>
    /// This is the lerp factor per second for WalltoCamera; it is multiplied by deltaTime, so at 60
    /// fps each frame moves about 5% of the way.
    /// </summary>
    private float cameraMoveSpeed = 3f;

    /// <summary>
    /// Upper pitch bound in degrees; with ANGLE_LIMIT_DOWN it keeps Play's pitch between -10 and
    /// 20.
    /// </summary>
    private const float ANGLE_LIMIT_UP = 20f;

    // 回転のしすぎを防ぐ
    private const float ANGLE_LIMIT_DOWN = -10f;

    /// <summary>
    /// Reset progress rises by 0.1 per frame and the reset ends at 2, so a reset lasts about 20
    /// frames.
    /// </summary>
    public float slerpCounter;
    private float pushCounter;
    // Slerpを使用する際の開始から終了地点の時間指定
    public float slerpTime;
    public float tutorialCounter;



    // プレイヤーとステージの取得
    private GameObject m_Player;

    private GameObject m_GoalPosition;
    private GameObject m_TutorialPoint1;
    private GameObject m_NarePosition;//ナレの注視点の位置
    private Vector3 m_LookPoint;
    [Header("Stage2ナレ開始時の回転角度")]
    [SerializeField]
    private Vector3 m_Stage2rote;
    [SerializeField]
    private Vector3 cameraPosition;
    private Vector3 goalPosition;
    private Vector3 tutorialPosition1;
    private Vector3 nareposition;
    [Header("何も入れなくて大丈夫")]
    public Transform RPCamera;
    [Header("何も入れなくて大丈夫")]
    public Transform transformPlayer;//プレイヤーのTransform
    [Header("何も入れなくて大丈夫")]
    public Transform mainCamera;//******カメラのTransform*******
    private RaycastHit hit;
    private Player player;

    // チュートリアルの参照するスクリプトを以下に例のごとく書き込み
    private Player_Tutorial m_Player_Tutorial;
    private Player_Demo m_Player_Demo;
    private TutorialManager m_TutorialManager;
    private TutorialFade m_TutorialFade;
    private PauseManager m_PausemManager;
    private NareStart m_NareStart;

    [Header("何も入れなくて大丈夫")]
    // Eventカメラを参照するステージ
    public GameObject m_PlayerCamera;
    public CameraState m_CameraState;
    public CameraPause m_CameraPause;

    // Use this for initialization
    void Start()
    {



        // Eventカメラを取得
        m_PlayerCamera = Camera.main.gameObject;
        // プレイヤー
        m_Player = GameObject.FindGameObjectWithTag("Player");
        // リスポーン位置のEmptyObject
        RPCamera = transform.Find("ResetCameraPosition");
        // ゴールの位置
        m_GoalPosition = GameObject.Find("GoalPosition");
        // チュートリアルの注視で使う位置
        m_TutorialPoint1 = GameObject.Find("TutorialPoint1");
        // ↓元からあるやつ。
        transformPlayer = transform.Find("Player");
        mainCamera = transform.Find("Main Camera");
        player = FindObjectOfType<Player>();
        m_TutorialManager = FindObjectOfType<TutorialManager>();
        // NareStart and NarePosition are looked up only when the narration collider exists, and
        // Play checks for the same object before it reads m_NareStart.
        if (GameObject.Find("NareStartCollider") != null)
        {
            m_NareStart = FindObjectOfType<NareStart>();
            m_NarePosition = GameObject.Find("NarePosition");
        } 

        // チュートリアルの時だけ使用する
        if (GameObject.Find("PauseTutorial") != null)
        {
            // These flags choose which component supplies resetRotation in Play. The tutorial
            // player wins if both pause objects exist, and Player is used when neither does.
            m_Player_Tutorial = FindObjectOfType<Player_Tutorial>();
            isPauseTutorial = true;
        }
        if (GameObject.Find("PauseDemo") != null)
        {
            m_Player_Demo = FindObjectOfType<Player_Demo>();
            isPauseDemo = true;
        }
        m_TutorialFade = FindObjectOfType<TutorialFade>();
        m_PausemManager = FindObjectOfType<PauseManager>();




        // This replaces the child found above, so the wall test and the debug line start from the
        // rig's root.
        transformPlayer = transform.root;
        // This is the rest offset of the camera inside the rig, captured before any wall push
        // moves it.
        cameraPosition = mainCamera.localPosition;
        // The camera starts unpaused, so isPauseCheck is false from the first Update.
        m_CameraPause = CameraPause.NOPAUSE;

    }

    /// <summary>
    /// Player本体を動かしたあとにカメラを動かす
    /// </summary>
    void LateUpdate()
    {

        // カメラのステータスによって動かすカメラを分離する
        switch (m_CameraState)
        {
            case CameraState.PLAY:
                Play();


                break;
            // 動かさずに、固定したカメラ(ゴール後のカメラ)
            case CameraState.STOP:
                // STOP leaves the rig where it is, since Stop has an empty body.
                Stop();

                break;

            // GOAL places the rig on GoalPosition every frame, with no rotation or input.
            case CameraState.GOAL:
                Goal();
                break;

            // チュートリアルステージに使うカメラ
            case CameraState.TUTORIAL:

                TutorialCamera();
                break;
            case CameraState.STAGE2:
                Stage2();

                break;

        }




    }


    void Update()
    {
        // This draws, for the editor, the same segment that WalltoCamera tests: from one unit
        // above the root to the camera.
        Debug.DrawLine(transformPlayer.position + new Vector3(0, 1, 0), mainCamera.position, Color.blue);
        //画面遷移からゲームに戻って操作した時にカメラが共にした時の回転を解消するため
        switch (m_CameraPause)
        {
            // 一時停止中
            case CameraPause.PAUSENOW:
                isPauseCheck = true;
                break;
            // ポーズが解除された時
            case CameraPause.NOPAUSE:
                isPauseCheck = false;
                break;
        }


    }


    /// <summary>
    /// メインのカメラの移動処理
    /// </summary>
    private void Play()
    {
        // Nothing in play mode moves while the PauseManager state is not OFF.
        if (m_PausemManager.m_PauseState == PauseState.OFF)
        {
            // チュートリアルステージで、カメラがプレイヤーに近づいた瞬間チュートリアルカメラにシフトする用
            if (m_TutorialManager.TutorialSwitch == true)
            {
                // A state change here takes effect from the next LateUpdate; the rest of Play
                // still runs this frame.
                m_CameraState = CameraState.TUTORIAL;
            }
            if (GameObject.Find("NareStartCollider") != null)
            {
                //もしナレスタート用のコライダーに触れていたら
                if (m_NareStart.isChack == true)
                {
                    m_CameraState = CameraState.STAGE2;
                }
          
            }

            // Rotation comes first, then the wall pull-in and reset input, then the follow and
            // pitch clamp, so the clamp sees this frame's stick input.
            RotateCamera();
            WalltoCamera();

            ResetCamera();

            transform.position = m_Player.transform.position;//カメラの位置


            // eulerAngles.x runs from 0 to 360, so values of 180 and up are shifted down. For
            // example, 350 becomes -10 and passes the -10 bound, while 340 becomes -20 and is
            // clamped to -10.
            float _angle = 180 <= transform.eulerAngles.x ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;//角度を設定
            transform.eulerAngles = new Vector3(Mathf.Clamp(_angle, ANGLE_LIMIT_DOWN, ANGLE_LIMIT_UP), transform.eulerAngles.y, transform.eulerAngles.z);//角度の制限を設定

            if (slerpSwitch == true)
            {
                if (pushCounter >= 0.1f || pushCounter <= 0.2f)
                {
                    // Each frame turns the rig by the fraction slerpTime of the remaining angle
                    // toward resetRotation. With 0.1, about 88% of the gap is closed by the time
                    // the counter reaches 2 after 20 frames.
                    slerpCounter += 0.1f;
                    if (isPauseTutorial == true)
                    {
                        transform.rotation = Quaternion.Slerp(this.transform.rotation, m_Player_Tutorial.resetRotation, slerpTime);
                    }
                    else if (isPauseDemo == true)
                    {
                        transform.rotation = Quaternion.Slerp(this.transform.rotation, m_Player_Demo.resetRotation, slerpTime);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Slerp(this.transform.rotation, player.resetRotation, slerpTime);
                    }

                    if (slerpCounter >= 2f)
                    {
                        slerpSwitch = false;
                        slerpCounter = 0f;
                    }
                }
            }

        }



    }
    // ステージ2の冒頭
    private void Stage2()
    {



        // Position moves 5% of the way per frame along a Vector3.Slerp path toward NarePosition,
        // while the rotation uses factor 1 and jumps straight to m_Stage2rote.
        nareposition = m_NarePosition.transform.position;
        transform.position = Vector3.Slerp(transform.position, nareposition, 0.05f);

        transform.rotation = Quaternion.Slerp(transform.rotation,
                 Quaternion.Euler(m_Stage2rote),
                 1f);

        // The view goes back to PLAY once NareStart clears isChack.
        if (m_NareStart.isChack == false)
        {
            m_CameraState = CameraState.PLAY;
        }

    }
    private void Stop()
    {


    }
    // チュートリアルに使うカメラ
    private void TutorialCamera()
    {


        tutorialPosition1 = m_TutorialPoint1.transform.position;

        // A lerp of 0.05 moves 5% of the remaining gap per frame, so about 64% of the distance is
        // covered after 20 frames.
        transform.position = Vector3.Lerp(transform.position, tutorialPosition1, 0.05f);

        transform.rotation = Quaternion.Slerp(transform.rotation,
                     Quaternion.Euler(m_LookPoint),
                     0.1f);

        if (m_TutorialManager.TutorialSwitch == false)
        {
            m_CameraState = CameraState.PLAY;
        }

    }
    /// <summary>
    /// ゴールに入った後、ダメになった後の処理。
    /// </summary>
    private void Goal()
    {
        goalPosition = m_GoalPosition.transform.position;
        transform.position = goalPosition;

    }
    private void RotateCamera()
    {


        //演出でカメラが動くときは切る
        if (GameObject.Find("DirectionCamera") != null && GameObject.Find("DirectionCamera").GetComponent<DirectionCamera>().IsDirectionBetween == true)
        {
            // All manual rotation is skipped while a DirectionCamera object reports
            // IsDirectionBetween.
            return;
        }
        // x and y collect keyboard input as -1, 0 or 1, so opposing keys held together cancel to
        // 0.
        float x = 0;
        float y = 0;

        // 横回転スティック
        R_stickX = Input.GetAxis("RightStickX") * moveSpeed * Time.deltaTime;
        // 縦回転スティック
        R_stickY = Input.GetAxis("RightStickY") * moveSpeed * Time.deltaTime;

        // 上昇[L]
        if (Input.GetKey(KeyCode.L))
        {
            y += 1;
        }
        // 下降[J]
        if (Input.GetKey(KeyCode.J))
        {
            y -= 1;
        }
        //左回転[I] 
        if (Input.GetKey(KeyCode.I))
        {
            x -= 1;
        }
        // 右回転[k]
        if (Input.GetKey(KeyCode.K))
        {
            x += 1;
        }

        //カメラ回転速度
        Vector3 keyRotation = new Vector3(x * moveSpeed * Time.deltaTime, y * moveSpeed * Time.deltaTime, 0);
        // 右スティック
        Vector3 stickRotation = new Vector3(R_stickY, R_stickX, 0);
        //回転の二つをまとめる処理
        transform.eulerAngles += new Vector3(keyRotation.x, keyRotation.y);
        // Stick Y goes into the x angle (pitch) and stick X into the y angle (yaw). Both the key
        // and stick steps are scaled by moveSpeed and deltaTime.
        transform.eulerAngles += new Vector3(stickRotation.x, stickRotation.y);


    }

    private void ResetCamera()
    {

        // Because && binds tighter than ||, each alternative requires slerpSwitch to be false, so
        // a new reset can start only while none is running.
        if (Input.GetKey(KeyCode.Space) && slerpSwitch == false || Input.GetAxis("R3") >= 1f && slerpSwitch == false)
        {
            if (pushCounter >= 0.1f && pushCounter <= 0.1f)
            {
                slerpSwitch = true;

            }

        }
        // pushCounter rises on frames the key or R3 is held and goes back to zero on any frame
        // without, so a hold resets the camera on its second frame.
        if (Input.GetKey(KeyCode.Space) || Input.GetAxis("R3") >= 1f)
        {
            pushCounter += 0.1f;
        }
        else
        {
            pushCounter = 0f;
        }
    }
    private void WalltoCamera()//カメラが壁と接触したら手前に移動する
    {
        // The line runs from one unit above the root to the camera and is tested against the
        // Terrain and Tree layers. A hit pulls the camera toward the hit point by cameraMoveSpeed
        // × deltaTime of the gap per frame.
        if (Physics.Linecast(transformPlayer.position + new Vector3(0, 1, 0), mainCamera.position, out hit, LayerMask.GetMask("Terrain", "Tree")))////カメラと主人公の間に何かがあったら
        {
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, hit.point, cameraMoveSpeed * Time.deltaTime);//カメラを手前に移動する
        }
        else if (mainCamera.localPosition != cameraPosition)
        {
            // With a clear line the camera eases back to its rest offset. Vector3 != uses Unity's
            // approximate equality, so the easing stops once the camera is close enough.
            mainCamera.localPosition = Vector3.Lerp(mainCamera.localPosition, cameraPosition, cameraMoveSpeed * Time.deltaTime);//カメラの位置を戻す
        }
    }
}
