/*
 * Drives one tutorial enemy on a NavMesh. It patrols a ring of destination points and runs the
 * scripted actions attached to each one, switches to chasing the girl when the tutorial manager
 * raises its flag, freezes in fear when the girl is near while it is visible and player.ikActive
 * is set, and dies on contact so it can respawn later at its starting position. Start caches
 * components and the player and girl objects, and Initialize resets timers, visibility and the
 * route. Each frame, Update either advances the respawn countdown while dead, or runs
 * EnemyAlpha_Tutorial's visibility update, the fear check and the state dispatch in MoveUpdate.
 * Sight combines a distance test, a view cone and a raycast from eyePoint, and turning and pulling
 * run as coroutines whose IEnumerator is kept in a field so it can be stopped later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

// !!!参照先に記入している敵の種類について!!!
//  Alpha  : 通常時は不可視（ラバーガール所持時のみ視認可能）
//  Block  : 常時透明化
//  Normal : 常時可視
public class Enemy_Tutorial : MonoBehaviour
{
    // 必ずDestinationには一つ以上の要素を設定してください
    // デフォルトでは、敵の子にあるFirstPointが、初期地点として設定されています
    // これが、スタート時及びリスポーン時、巡回から戻ってくる位置になります
    // 目的地到着後の行動は、Destinationプレハブを置くことで設定できます
    [Header("必ずDestinationには一つ以上の要素を設定してください")]
    [Header("デフォルトでは、敵の子にあるFirstPointが、初期地点として設定されています")]
    [Header("これが、スタート時及びリスポーン時、巡回から戻ってくる位置になります")]
    [Header("目的地到着後の行動は、Destinationプレハブを置くことで設定できます")]
    public Transform[] destination;                 // デフォルトでは、目的地を指定する子オブジェクトが一個格納されています。
    /// <summary>
    /// Selects the per-frame handler in MoveUpdate, which only acts on NormalMove, Chase and
    /// Afraid; Drag, TurnForDrag and End also block the fear check in Update.
    /// </summary>
    public MoveState moveState;                     // Enemyの現在の行動
    public float viewDistance;                      // Enemyが視界の範囲として扱えるのは、viewDistanceの距離までである
    /// <summary>
    /// Compared against Vector3.Angle, which never exceeds 180, so this is a half-angle: 45 gives a
    /// 90 degree cone around eyePoint.forward.
    /// </summary>
    public float viewAngle;                         // Enemyが視界の範囲として扱えるのは、viewAngleの角度内である
    public float normalSpeed;                       // Enemyは、普段destinationに向けてこのspeedで移動する
    public float chaseSpeed;                        // Enemyが追いかけるとき、このspeedで移動する
    /// <summary>
    /// Used as degrees per frame by ActionCommand_Turn and as radians per second by
    /// ActionCommand_Look.
    /// </summary>
    public float rotateSpeed;                       // Enemyは回転コマンドを受け取った時、この速度で回転することとなる
    /// <summary>
    /// Both sight rays and view-cone checks start from this transform and use its forward axis, so
    /// it must be assigned.
    /// </summary>
    public Transform eyePoint;                      // Enemyの目にあたる位置を設定し、ここからもう一方のキャラクターに向けてコライダーのレイを当てる
    /// <summary>
    /// Chooses which ActionCommand_ handler ActionCommandUpdate runs while patrolling; it is
    /// rewritten from the current destination's action list.
    /// </summary>
    public ActionCommandState actionCommandState;   // 目的地に到着した時に行おうとしている行動を表示している
    [Header("これはデモ用のプレイシーンですか?")]
    public bool tutorialSceneRespown;
    /// <summary>
    /// Contact with the player or girl kills the enemy only while this is true (see
    /// OnTriggerEnter).
    /// </summary>
    public bool tutorialSceneCanDead;

    [Header("以下は出力テスト")]
    [SerializeField]
    private float angleTo;                          // いまの方向と目標の角度
    [SerializeField]
    private string hit;                             // レイが当たったオブジェクトを表示している

    /// <summary>
    /// Black hole effect created by DragInitialize; DragGirl sets its BlackHole type to Dead when
    /// the drag ends either way.
    /// </summary>
    private GameObject dragEffectClone;
    /// <summary>
    /// Effect spawned at the death point by Die; this class keeps the reference but does not touch
    /// it again.
    /// </summary>
    private GameObject deadEffectClone;

    private EnemyEyeFade eyeFade;
    private Animator animator;
    private GameObject girlObj;

    /// <summary>
    /// Starts at -1 after Initialize so that the first SetNewDestination lands on index 0.
    /// </summary>
    private int destinationIndex;                   // 現在向かっているdestinationの順場
    /// <summary>
    /// Position inside the current destination's actionList, reset to 0 when the list wraps or the
    /// enemy returns from CantSee.
    /// </summary>
    private int actionIndex;                        // 現在destinationで行っている行動の順番

    private NavMeshAgent agent;                     // NavMeshAgentであるagent
    /// <summary>
    /// The code indexes entries 0 and 1, so the enemy needs at least two SkinnedMeshRenderers among
    /// its children; the colour is read from entry 0.
    /// </summary>
    private SkinnedMeshRenderer[] renderer;         // 敵のメッシュレンダラー
    /// <summary>
    /// Entries 0 and 1 are toggled together on drag, death and respawn, so at least two Colliders
    /// must sit on this object.
    /// </summary>
    private Collider[] collider;                    // 自身の当たり判定
    private Color color;                            // 敵自身の色

    // 各種アクションで取得する値の保管場所
    private float turnValue;
    /// <summary>
    /// Target rotation for a Turn action, built once from the yaw at the moment the command starts.
    /// </summary>
    private Quaternion rotationValue;
    /// <summary>
    /// Seconds a Wait action lasts, parsed from the text after '#'.
    /// </summary>
    private float waitValue;
    private Vector3 positionValue;
    /// <summary>
    /// World-space direction for a Look action, captured once when the command starts, so the enemy
    /// does not track a moving target.
    /// </summary>
    private Vector3 directionValue;


    // 各アクションの実行には、下記の時間が取得されている
    private float waitTime;                         // 待機の経過時間を保存している
    /// <summary>
    /// Counts up in Vigilance until enemyManager.vigilanceWaitTime, when the enemy starts running.
    /// </summary>
    private float vigilanceTime;                    // 警戒の経過時間を保存している
    /// <summary>
    /// Counts up in CantSee; after 2 seconds the enemy resumes patrol.
    /// </summary>
    private float cantSeeTime;                      // キャラクターを見失ってからの経過時間を保存している
    /// <summary>
    /// Counts up in Chase while no one is seen; enemyManager.chasingTime ends the chase.
    /// </summary>
    private float chasingTime;                      // キャラクターを見失ってからキャラクター付近をうろうろしている経過時間を保存している
    /// <summary>
    /// Seconds since death, compared by DyingUpdate against respawnWait and cleared by Initialize.
    /// </summary>
    private float respawnTime;                      // 死亡して、どこかにスポーンするまでの経過時間を保存している
    private float visibleChangeTime;

    private float fedeTime;
    /// <summary>
    /// Set by Die or Die_GirlRescued so that DyingUpdate waits the delay that matches the way the
    /// enemy died.
    /// </summary>
    private float respawnWait;                      // リスポーンにかかる時間

    private GameObject playerObj;                   // playerのゲームオブジェクト
    private Player player;

    private GameObject currentSeeingCharacter;      // 現在追いかけているキャラクターのゲームオブジェクト
    /// <summary>
    /// Child named PlayerLookPoint; sight checks aim at it rather than at the player's pivot.
    /// </summary>
    private GameObject playerLook;                  // プレイヤーのどの部位を見るか
    private GameObject girlLook;                    // ガールのどの部位を見るか

    /// <summary>
    /// When true, Update skips all AI and only handles the respawn countdown.
    /// </summary>
    private bool isDead;                            // 死んでいるか、生きているか
    /// <summary>
    /// Captured once in Start, so every respawn returns to where the enemy was placed in the scene.
    /// </summary>
    private Vector3 firstPosition;                  // リスポーンする時に生成する地点
    /// <summary>
    /// Height reference for DragGirl: rising above it ends the rescue, and sinking dragDepth below
    /// it ends the drag.
    /// </summary>
    private Vector3 dragFirstPosition;              // ガールドラッグシークエンスを始める地点取得用
    /// <summary>
    /// Once true, Update stops running the visibility, fear and movement logic; it is set by
    /// OnCollisionEnter and assigned false only in Start.
    /// </summary>
    private bool isCollide;                         // コリジョンオブジェクトと衝突した際、視認できるようにするため

    // コルーチンを一つ一つ指定
    // StartCoroutineのみでは、指定したコルーチンを止めることが出来ないため、ここで一度中身を保存しておいて、止めるモーションの際はこの中身を引っ張ってくるようにする
    private IEnumerator turn;
    /// <summary>
    /// Holds the running turn-before-drag coroutine; TurnForDrag() stops it when it cancels the
    /// drag.
    /// </summary>
    private IEnumerator turnForDrag;
    /// <summary>
    /// Non-null while PullGirlCoroutine runs, which stops DragGirl from starting a second pull; the
    /// coroutine clears it when it reaches its limit.
    /// </summary>
    private IEnumerator pullGirl;
    private IEnumerator turnNotice;
    /// <summary>
    /// Delayed eye flash started by Afraid; both death paths stop it before resetting the eye
    /// intensity.
    /// </summary>
    private IEnumerator eyeFadeCoroutine;

    private EnemyManager enemyManager;              // EnemyManagerを取得
    /// <summary>
    /// Lets the respawn countdown run even when enemyManager.notRespown is set; DyingUpdate only
    /// runs after Update forces it true.
    /// </summary>
    private bool draggedSpawn;                      // ガールドラッグからの再取得
    private float pullPower;                        // ガールドラッグの引っ張る力
    private Vector3 pullPosition;                   // プレイヤーの引っ張る最終地点

    /// <summary>
    /// Keeps DragGirl from starting more than one PlayerLookGirl coroutine during a single rescue.
    /// </summary>
    private bool playerTurn;
    private AudioSource audioSource;

    private EnemyAlpha_Tutorial enemyAlpha;
    private TutorialManager tutorialManager;

    /// <summary>
    /// Finds the EnemyManager by tag and the Player and Girl by tag together with their look-point
    /// children; any of these missing makes Start throw. Initialize needs animator, enemyAlpha and
    /// player already assigned, so it has to run after these lookups.
    /// </summary>
    private void Start()
    {
        tutorialManager = FindObjectOfType<TutorialManager>();
        enemyAlpha = GetComponent<EnemyAlpha_Tutorial>();
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        eyeFade = GetComponent<EnemyEyeFade>();
        // Read before Initialize so the respawn point is the scene placement.
        firstPosition = transform.position;

        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();

        actionIndex = 0;

        renderer = GetComponentsInChildren<SkinnedMeshRenderer>();
        collider = GetComponents<Collider>();
        // Reading .material gives this renderer its own material instance, so the colour saved
        // here belongs to this enemy alone.
        color = renderer[0].material.color;

        playerObj = GameObject.FindGameObjectWithTag("Player");
        playerLook = playerObj.transform.Find("PlayerLookPoint").gameObject;
        player = playerObj.GetComponent<Player>();

        girlObj = GameObject.FindGameObjectWithTag("Girl");
        girlLook = girlObj.transform.Find("GirlLookPoint").gameObject;

        isDead = false;

        Initialize();
        agent.speed = normalSpeed;

        isCollide = false;
        draggedSpawn = false;

        audioSource = GetComponent<AudioSource>();
        // Plays one random walk mutter from the enemyManager.voiceClips indexes Walk01 to Walk03
        // inclusive.
        RandomSE((int)EnemyVoiceNumber.Walk01, (int)EnemyVoiceNumber.Walk03, enemyManager.voiceClips); // つぶやき
    }

    /// <summary>
    /// While dead, the enemy waits until either respawning is allowed or the death came from a
    /// rescued drag; the countdown then runs on each later frame, because draggedSpawn is forced
    /// true.
    /// </summary>
    private void Update()
    {
        if (isDead)
        {
            if (enemyManager.notRespown && !draggedSpawn)
                return;

            draggedSpawn = true;
            DyingUpdate(respawnWait);
            return;
        }

        // プレイヤーが生存しているかつ、敵がコリジョンオブジェクトと衝突していない時のみﾌﾟﾚｲﾔｰが存在するか、敵が衝突しているかを判定
        if ((GameObject.FindGameObjectWithTag("Player") || GameObject.FindGameObjectWithTag("Girl")) && !isCollide)
        {
            // Visibility updates before the state logic, since StateChangeFromPlayerSide reads
            // enemyAlpha.visibleState.
            enemyAlpha.AlphaUpdate();

            // During a drag or after it has ended, the fear check is skipped so that it cannot
            // pull the enemy out of the drag sequence.
            if (moveState != MoveState.Drag && moveState != MoveState.TurnForDrag && moveState != MoveState.End)
            {
                StateChangeFromPlayerSide();
            }

            MoveUpdate();
        }
    }

    // 初期設定
    private void Initialize()
    {
        // -1 makes the following SetNewDestination pick index 0, so every respawn restarts the
        // patrol at the first destination.
        destinationIndex = -1;
        actionCommandState = ActionCommandState.Idle;

        // タイマーをリセットする
        waitTime = 0;
        // Visibility timers are reset before FirstAlphaCheck sets the new alpha.
        enemyAlpha.VisibleTime_ = 0;
        vigilanceTime = 0;
        cantSeeTime = 0;
        chasingTime = 0;
        respawnTime = 0;

        // Choosing visibility here means each respawn also picks full, half or no visibility
        // again.
        FirstAlphaCheck();

        animator.SetTrigger("Stand");

        // 歩いていくdestinationの設定
        if (ResetActionCommandState())
        {
            SetNewDestination();
        }
    }

    // 敵の行動別Update処理
    private void MoveUpdate()
    {
        switch (moveState)
        {
            case MoveState.NormalMove:
                NormalMove();
                break;

            case MoveState.Chase:
                Chase_Tutorial();
                break;

            case MoveState.Afraid:
                Afraid();
                break;
        }
    }

    // プレイヤーを探して歩き回るとき
    private void NormalMove()
    {
        // 目的地で行うコマンドの更新
        ActionCommandUpdate();

        // AudioCheck only plays a new mutter once the previous sound has finished, so calling it
        // every frame does not stack clips.
        AudioCheck(() => { RandomSE((int)EnemyVoiceNumber.Walk01, (int)EnemyVoiceNumber.Walk03, enemyManager.voiceClips); }); // つぶやき

        // Once the tutorial sets GIRLHANDTUTORIAL, patrol is abandoned and Chase_Tutorial takes
        // over from the next frame.
        if (tutorialManager.GIRLHANDTUTORIAL)
        {
            moveState = MoveState.Chase;
            agent.speed = chaseSpeed;
        }

        // Velocity magnitude is never negative, so the Speed parameter ends up between 0 and 1,
        // and the animator reaches full walk or run at 1 unit per second.
        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));
    }

    // 警戒
    private void Vigilance()
    {
        // Holds the agent still while counting up to vigilanceWaitTime. If the girl comes into
        // view while the player is the target, the target switches to her and the turn coroutine
        // restarts toward her.
        agent.isStopped = true;
        vigilanceTime += Time.deltaTime;

        if (vigilanceTime >= enemyManager.vigilanceWaitTime)
        {
            if (turn != null)
            {
                StopCoroutine(turn);
            }

            agent.isStopped = false;
            animator.SetTrigger("Run");
            agent.speed = chaseSpeed;
            chasingTime = 0;
            // currentSeeingCharacter must be non-null here; it is set when the enemy enters
            // Vigilance from CantSee.
            agent.SetDestination(currentSeeingCharacter.transform.position);

            moveState = MoveState.Chase;
        }
        else if (currentSeeingCharacter == playerObj && FindPlayerSideCharacter() == girlObj)
        {
            currentSeeingCharacter = girlObj;

            if (turn != null)
            {
                StopCoroutine(turn);
            }
            turn = TurnCoroutine(currentSeeingCharacter, enemyManager.vigilanceRotationSpeed);
            StartCoroutine(turn);
        }
    }

    // プレイヤーに気付かれて警戒中に壁を壊してガールを見られた時
    private void Notice()
    {
        // 壊したらガールを見る
        // 追いかける対象をガールに変更
        if (currentSeeingCharacter == playerObj && FindPlayerSideCharacter() == girlObj)
        {
            // Only reacts when the player is the current target and the girl is now visible; it
            // stops the notice turn and runs straight at the girl.
            print("look");
            currentSeeingCharacter = girlObj;

            if (turnNotice != null)
            {
                StopCoroutine(turnNotice);
            }

            agent.isStopped = false;
            animator.SetTrigger("Run");
            agent.speed = chaseSpeed;
            chasingTime = 0;
            agent.SetDestination(currentSeeingCharacter.transform.position);

            moveState = MoveState.Chase;
        }
    }

    // Miniチュートリアル
    // Tutorial用チェイス
    private void Chase_Tutorial()
    {
        // Follows the girl's position every frame whether or not she is visible, and leaves this
        // state only through the fear check or death.
        agent.speed = chaseSpeed;
        agent.SetDestination(girlObj.transform.position);

        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));
    }

    // 追いかける
    private void Chase()
    {
        // 追跡目標の場所に移動する
        agent.SetDestination(currentSeeingCharacter.transform.position);

        // When nobody is visible, chasingTime grows until enemyManager.chasingTime, or until a
        // drag starts, and then the enemy stands and moves to CantSee. Any sighting resets the
        // timer, and the target moves to the girl if she is the one seen while the player was
        // being chased.
        GameObject obj = FindPlayerSideCharacter();
        if (obj == null)
        {
            agent.isStopped = false;
            chasingTime += Time.deltaTime;

            if (isCollide)
            {
                // A collision lock stops the agent even though the line above restarted it.
                agent.isStopped = true;
            }

            if (chasingTime >= enemyManager.chasingTime || enemyManager.DraggingGirl)//設定時間を超えたら巡回に戻る(プレイヤーor娘のコルーチン終了時に設定した時間が経っていない場合を含む)
            {
                animator.SetTrigger("Stand");
                moveState = MoveState.CantSee;
                cantSeeTime = 0;
            }
        }
        else
        {
            // ガールを見失った時にプレイヤーを見ていたら追跡対象をガールに戻す
            if (currentSeeingCharacter == playerObj && FindPlayerSideCharacter() == girlObj)
            {
                currentSeeingCharacter = girlObj;
            }
            else if (enemyManager.DraggingGirl)//追跡中に娘がドラッグされた時cantSeeに移行する
            {
                animator.SetTrigger("Stand");
                moveState = MoveState.CantSee;
                cantSeeTime = 0;
            }

            agent.isStopped = false;
            chasingTime = 0;
        }
    }

    // 恐れて動けない
    private void Afraid()
    {
        // Plays the afraid voice whenever the source is idle. While the eye light is off, a
        // FlashEye coroutine is started, which relights it after 0.5 seconds.
        AudioCheck(() => { audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Afraid]); }); // 恐れる

        if (!eyeFade.IsIntensityGreaterZero())
        {
            eyeFadeCoroutine = FlashEye();
            StartCoroutine(eyeFadeCoroutine);
        }
    }

    //　直近で見つけたキャラクターを見失った時
    private void CantSee()
    {
        // The agent stands still here. After 2 seconds the enemy returns to patrol at the same
        // destinationIndex with the action list restarted; before that, any visible character
        // (unless the girl is being dragged) sends it into Vigilance with the eye flash and
        // discovery voice.
        agent.isStopped = true;
        cantSeeTime += Time.deltaTime;

        if (cantSeeTime >= 2f)//一定時間見失ったら
        {
            vigilanceTime = 0;
            actionIndex = 0;
            ResetActionCommandState();
            agent.speed = normalSpeed;
            agent.SetDestination(destination[destinationIndex].position);

            moveState = MoveState.NormalMove;
        }
        else if (FindPlayerSideCharacter() != null && !enemyManager.DraggingGirl)//近くにキャラクターがいたら警戒に移行
        {
            currentSeeingCharacter = FindPlayerSideCharacter();
            vigilanceTime = 0;
            chasingTime = 0;

            eyeFade.FlashEye();
            animator.SetTrigger("Vigilance");
            audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Discovery]); // 発見

            moveState = MoveState.Vigilance;
        }
    }

    // ドラッグ前に回転
    private void TurnForDrag()
    {
        // Cancels a pending drag turn as soon as player.ikActive is set: timers are cleared, the
        // agent is enabled again, and the enemy goes back to NormalMove.
        if(player.ikActive)
        {
            vigilanceTime = 0f;
            cantSeeTime = 0f;
            chasingTime = 0f;

            agent.enabled = true;

            animator.SetTrigger("Stand");

            if (turnForDrag != null)
            {
                StopCoroutine(turnForDrag);
            }

            moveState = MoveState.NormalMove;
        }
    }

    // プレイヤー側からMoveState状態のチェンジ
    private void StateChangeFromPlayerSide()
    {
        // 視認状態であるときのみ
        if (enemyAlpha.visibleState == VisibleState.Visible && player.ikActive)
        {
            // プレイヤーとエネミーの距離を計算して、距離が近い状態でかつ現在エネミーがMovestateの状態でなかったら追加
            if (Vector3.Distance(new Vector3(girlObj.transform.position.x, 0, girlObj.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z)) <= enemyManager.afraidDistance
            && moveState != MoveState.Afraid)
            {
                // The state becomes Afraid when the girl is within enemyManager.afraidDistance on
                // the XZ plane (height ignored). The moveState check above keeps this block from
                // replaying the voice and resetting timers every frame.
                audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Afraid]);

                if (turnNotice != null)
                {
                    StopCoroutine(turnNotice);
                }

                // タイマーのリセット
                waitTime = 0;
                vigilanceTime = 0;
                cantSeeTime = 0;
                chasingTime = 0;
                respawnTime = 0;

                agent.isStopped = true;
                animator.SetBool("IsAfraid", true);

                moveState = MoveState.Afraid;//MoveStateとして恐れてる状態を追加
            }
        }
    }

    // ドラッグ初期設定
    private void DragInitialize()
    {
        // Colliders go off first so that the touch-to-die trigger cannot fire while the enemy
        // holds the girl.
        collider[0].enabled = false;
        collider[1].enabled = false;

        // ドラッグ開始位置の取得
        dragFirstPosition = transform.position;

        // ドラックエフェクトの生成
        dragEffectClone = Instantiate(enemyManager.dragEffect, transform.position + transform.forward * 0.5f, transform.rotation);

        // 歩いて行かないようにする
        agent.isStopped = true;
        // isStopped is set before the agent is disabled, because NavMeshAgent only accepts
        // isStopped while it is active on the NavMesh.
        agent.enabled = false;

        // 関数が二つあることから、開始時の設定と終了時の設定を区別
        animator.SetTrigger("Drag");

        // The girl's EnemyCheck animation flag stays on until DragGirl finishes a rescue.
        girlObj.GetComponent<Animator>().SetBool("EnemyCheck", true);

        GameObject lookPoint = GameObject.Find("IKHand");
        if (lookPoint)
        {
            lookPoint.transform.LookAt(eyePoint);
        }

        // Assigning Drag last is what makes OnAnimatorIK start pinning the hands to the manager's
        // anchors.
        audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.TakeSister]); // 捕まる

        // 動きを捕まれた状態に収束
        moveState = MoveState.Drag;
    }

    // ガールをドラッグ中
    private void DragGirl(float dragSpeed)
    {
        // 開始地点からy軸に数値以下であれば通常通り引きずる
        if (transform.position.y >= dragFirstPosition.y - enemyManager.dragDepth)
        {
            //x軸に一定距離いる状態でプレイヤーが救出ボタンを押したら停止する。
            //プレイヤーとガールの距離が1.5以下であれば
            if ((Input.GetButtonDown("ButtonB") || Input.GetKeyDown(KeyCode.R))
                && Vector3.Distance(new Vector3(playerObj.transform.position.x, 0, playerObj.transform.position.z),
                   new Vector3(girlObj.transform.position.x, 0, girlObj.transform.position.z)) <= 1.5f)
            {
                //音状態がfalseであれば
                if (!player.gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    //liftの音再生
                    int soundIndex = UnityEngine.Random.Range(5, 7);
                    // Random.Range with ints excludes its maximum, so this plays the player's
                    // sound 5 or 6, and only when the player's source is silent.
                    player.gameObject.GetComponent<AudioSource>().PlayOneShot(player.gameObject.GetComponent<PlayerSound>().sounds[soundIndex]);
                }

                if (!playerTurn)
                {
                    // The rescue runs while the rescue button is pressed and the player is within
                    // 1.5 units of the girl on the XZ plane. The player turns once toward the girl
                    // at 50 radians per second until within 1 degree, and a pull coroutine raises
                    // the enemy.
                    playerTurn = true;
                    StartCoroutine(PlayerLookGirl(girlObj, 50.0f, 1.0f));
                }

                // プレイヤーを引っ張る
                if (pullGirl == null)
                {
                    // Starts a pull only when none is running; a pull moves the enemy by pullSpeed
                    // per second until it has risen pullLimit from where that pull began.
                    pullGirl = PullGirlCoroutine(enemyManager.pullSpeed, enemyManager.pullLimit);
                    StartCoroutine(pullGirl);
                }

                // ガールの座標を置かれた場所から浮かすようにセット
                girlObj.transform.position = new Vector3(girlObj.transform.position.x, transform.position.y, girlObj.transform.position.z);

                // ガールを救出するようにアニメーションをセット
                playerObj.GetComponent<Animator>().SetBool("Help", true);

                //プレイヤーの状
                player.m_PlayerMoveState = PlayerMoveState.NR_GIRLHELP;
            }
            else
            {
                // ずるずる敵を下げる
                transform.Translate(0, Time.deltaTime * dragSpeed, 0);

                // ガールの座標を置かれた場所から浮かすようにセット
                girlObj.transform.position = new Vector3(girlObj.transform.position.x, transform.position.y, girlObj.transform.position.z);
            }


            // 初期位置より上に戻れば
            if (transform.position.y > dragFirstPosition.y)
            {
                // Rising above the start height counts as a successful rescue. The pull and sound
                // stop, positions snap back to dragFirstPosition, the player and girl animations
                // are reset, and the enemy dies with the dragged respawn delay.
                if (pullGirl != null)
                {
                    StopCoroutine(pullGirl);
                    pullGirl = null;
                }

                //引っ張っり終わった時に音を止める
                player.gameObject.GetComponent<AudioSource>().Stop();
                playerTurn = false;

                enemyManager.DraggingGirl = false;

                // ブラックホールを閉じる
                dragEffectClone.GetComponent<BlackHole>().type = BlackHole.Type.Dead;

                transform.position = dragFirstPosition;
                girlObj.transform.position = new Vector3(girlObj.transform.position.x, dragFirstPosition.y, girlObj.transform.position.z);

                currentSeeingCharacter = null;
                agent.enabled = true;
                animator.SetTrigger("Stand");

                // 再生が終了したときに敵が設定初期値（高さ）に元に戻ります
                playerObj.GetComponent<Animator>().SetBool("Help", false);
                girlObj.GetComponent<Animator>().SetBool("EnemyCheck", false);

                // プレイヤーの動きを止めていたのを戻します
                player.m_PlayerMoveState = PlayerMoveState.MOVE;

                // 救出演出を行った時点で死亡にしているので、
                // 救出演出後にリスポーンするように直す
                Die_GirlRescued(enemyManager.draggedRespawnWaitTime);
            }
        }
        else
        {
            // Sinking more than dragDepth below the start height ends the drag without a rescue.
            // DragEnd is raised for the manager, and moveState End blocks the fear check and
            // leaves MoveUpdate with nothing to run.
            enemyManager.DragEnd = true;

            // ブラックホールを閉じる
            dragEffectClone.GetComponent<BlackHole>().type = BlackHole.Type.Dead;

            // プレイヤーの救出もとりやめにしてそのまま
            playerObj.GetComponent<Animator>().SetBool("Help", false);

            moveState = MoveState.End;
        }
    }

    // プレイヤーがガールを引っ張る
    private IEnumerator PullGirlCoroutine(float pull, float max)
    {
        // Translate moves along the enemy's local up axis. Example: pull 2 and max 1 reach the
        // limit after about half a second, then pullGirl is cleared so another button press can
        // start a new pull.
        Vector3 startPos = transform.position;

        while (true)
        {
            transform.Translate(0, Time.deltaTime * pull, 0);
            if (transform.position.y >= (startPos.y + max))
            {
                pullGirl = null;
                break;
            }
            yield return null;
        }
    }

    // destinationに向けて進む
    private void MoveToDestination()
    {
        // Arrival means within 0.3 units of the agent's destination on the XZ plane. A destination
        // with actions starts its list at the current actionIndex; one without actions passes
        // straight to the next point.
        agent.isStopped = false;

        if (Vector3.Distance(new Vector3(agent.destination.x, 0, agent.destination.z), new Vector3(transform.position.x, 0, transform.position.z)) <= 0.3f)
        {
            if (CheckChangeActionCommandState())
            {
                ChangeActionCommandState();
            }
            else
            {
                SetNewDestination();
            }
        }
    }

    // 次のdestinationを検索して目的地に指定する
    private void SetNewDestination()
    {
        // destinationを順番に取得する
        destinationIndex = (destinationIndex + 1) % destination.Length;
        // destinationIndex has already been advanced with wrap-around: with 3 points, -1 goes to 0
        // and 2 goes back to 0. Initialize and ActionIndexIncrease only call this when destination
        // has at least one entry.
        agent.SetDestination(destination[destinationIndex].position);
    }

    // プレイヤーの味方判定にあてはまるキャラクターを取得
    private GameObject FindPlayerSideCharacter()
    {
        // ガールを先に取得
        if (CanSeePlayerSide(girlObj, girlLook) && !enemyManager.DraggingGirl)
        {
            // The girl is checked first and wins when both are visible, but she is ignored while
            // she is being dragged; null means neither passes CanSeePlayerSide.
            return girlObj;
        }
        else if (CanSeePlayerSide(playerObj, playerLook))
        {
            return playerObj;
        }

        return null;
    }

    /// <summary>
    /// Waits half a second before relighting the eyes, so Afraid's flash comes after the afraid
    /// voice.
    /// </summary>
    private IEnumerator FlashEye()
    {
        yield return new WaitForSeconds(0.5f);
        eyeFade.FlashEye();
    }

    // 見つけたキャラクターの方向を向く
    private IEnumerator TurnCoroutine(GameObject direction, float rotationSpeed)
    {
        // Never ends on its own; it keeps the enemy facing the moving target until its stored
        // IEnumerator is stopped. The rate is rotationSpeed radians per second through
        // RotateTowards.
        agent.isStopped = true;

        while (true)
        {
            Vector3 directionValue = direction.transform.position - transform.position;
            transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, directionValue, rotationSpeed * Time.deltaTime, 0.0f));

            yield return null;
        }
    }

    // キャラクターを見たらそのキャラクターを向く
    private IEnumerator TurnToLast(Vector3 direction, float rotationSpeed, float remainAngle)
    {
        // Turns toward a fixed world point and finishes once the angle is below remainAngle.
        // Because the direction keeps its height, a target above or below tilts the enemy.
        while (true)
        {
            Vector3 directionValue = direction - transform.position;
            transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, directionValue, rotationSpeed * Time.deltaTime, 0.0f));

            angleTo = Mathf.Abs(Vector3.Angle(transform.forward, direction));

            if (Mathf.Abs(Vector3.Angle(transform.forward, directionValue)) < remainAngle)
            {
                break;
            }

            yield return null;
        }
    }

    // キャラクターを見たらそのキャラクターを向く
    private IEnumerator TurnNotice(Vector3 direction, float rotationSpeed)
    {
        // Turns to within 1 degree of the point and then starts the run. currentSeeingCharacter
        // must be set by then, because the destination is read from it.
        agent.isStopped = true;
        yield return StartCoroutine(TurnToLast(direction, rotationSpeed, 1f));

        agent.isStopped = false;
        animator.SetTrigger("Run");
        agent.speed = chaseSpeed;
        chasingTime = 0;
        agent.SetDestination(currentSeeingCharacter.transform.position);

        moveState = MoveState.Chase;
    }

    // キャラクターをドラッグする目標の方向に約90度で向く
    private IEnumerator TurnForDrag(GameObject direction, float rotationSpeed)
    {
        // The target's height is replaced with the enemy's own, so the enemy only turns about Y
        // before DragInitialize runs.
        agent.isStopped = true;

        yield return StartCoroutine(TurnToLast(new Vector3(direction.transform.position.x, transform.position.y, direction.transform.position.z), rotationSpeed, 1f));

        DragInitialize();
    }

    // キャラクターを見たらそのキャラクターを向く
    private IEnumerator TurnToLastPlayer(GameObject direction, float rotationSpeed, float remainAngle)
    {
        // Rotates the player object (not the enemy) on the XZ plane toward the target until within
        // remainAngle.
        while (true)
        {
            Vector3 directionValue = direction.transform.position - playerObj.transform.position;
            playerObj.transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(playerObj.transform.forward, new Vector3(directionValue.x, 0, directionValue.z), rotationSpeed * Time.deltaTime, 0.0f));

            if (Mathf.Abs(Vector3.Angle(playerObj.transform.forward, new Vector3(directionValue.x, 0, directionValue.z))) < remainAngle)
            {
                break;
            }

            yield return null;
        }
    }

    // プレイヤーがガールの方向に向く
    private IEnumerator PlayerLookGirl(GameObject direction, float rotationSpeed, float remainAngle)
    {
        // Waits for TurnToLastPlayer to finish; DragGirl starts this once per rescue.
        yield return StartCoroutine(TurnToLastPlayer(direction, rotationSpeed, remainAngle));
    }

    // エネミーが死亡した時の処理
    // パラメータがtrueのときは、ガールドラッグ後なので
    // draggedSpawn変数に合わせた処理をする
    private void Die(float respawnTime, bool draggedSpawn_)
    {
        // The normal death: it plays a death voice and spawns the dead effect, then hides
        // renderers and colliders at once. draggedSpawn_ decides whether Update runs the respawn
        // countdown while enemyManager.notRespown is set.
        RandomSE((int)EnemyVoiceNumber.Death01, (int)EnemyVoiceNumber.Death02, enemyManager.voiceClips); // 苦しむ

        // ブラックホールｱｲﾃﾑを生成
        deadEffectClone = Instantiate(enemyManager.deadEffect, transform.position, transform.rotation);

        if (eyeFadeCoroutine != null)
        {
            StopCoroutine(eyeFadeCoroutine);
        }

        // エネミーの目が発光しているものをリセット
        eyeFade.IntensityReset();

        // 死亡状態にする
        isDead = true;
        draggedSpawn = draggedSpawn_;


        renderer[0].enabled = false;
        renderer[1].enabled = false;
        collider[0].enabled = false;
        collider[1].enabled = false;
        respawnWait = respawnTime;
        agent.isStopped = true;//目的地到着後の動きを停止させる


        enemyAlpha.AlphaVisibleStateChange(0f, VisibleState.Invisible);

        audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.EnemyDeath]); // 死ぬ

        animator.SetTrigger("Stand");
    }

    // ガールドラッグ成功後に死亡する際に処理を変更
    private void Die_GirlRescued(float respawnTime)
    {
        // The rescue death: no voice or dead effect, colliders off immediately, and the renderers
        // hidden only when the fade to invisible completes. draggedSpawn is set so that the
        // respawn always proceeds.
        if (eyeFadeCoroutine != null)
        {
            StopCoroutine(eyeFadeCoroutine);
        }

        // エネミーの目が発光しているものをリセット
        eyeFade.IntensityReset();

        // 死亡状態にする
        isDead = true;
        draggedSpawn = true;

        collider[0].enabled = false;
        collider[1].enabled = false;
        respawnWait = respawnTime;
        agent.isStopped = true;//目的地到着後の動きを停止させる
        animator.SetTrigger("Stand");

        // 消えるとき、足音が消えないのでアニメーションを一旦止める
        enemyAlpha.FadeStart(VisibleState.Invisible, 0f, () =>
        {
            renderer[0].enabled = false;
            renderer[1].enabled = false;
        });
    }

    // 死亡してから再びリスポーンするまでのUpdate
    private void DyingUpdate(float respawnTime_)
    {
        // 死んでからの時間の計測
        respawnTime += Time.deltaTime;

        // The Speed parameter is still fed here so that the animator settles while the agent is
        // stopped.
        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));

        // 死んでから一定の時間が経過
        if (respawnTime >= respawnTime_)
        {
            // Respawn order: move to firstPosition, run Initialize (which clears respawnTime and
            // restarts the route), then restart the agent and show the enemy again; isDead goes
            // false only after Initialize.
            transform.position = firstPosition;
            // 各値の初期化
            Initialize();
            audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.Respawn]); // リスポーン

            // 再開
            agent.isStopped = false;
            // 死亡していない状態になる
            isDead = false;
            // エネミーを見えるようにする
            renderer[0].enabled = true;
            renderer[1].enabled = true;
            collider[0].enabled = true;
            collider[1].enabled = true;
        }
    }

    // サウンド再生中かどうか
    private void AudioCheck(System.Action action)
    {
        // Skips the action entirely while any clip is playing on this source.
        if (!audioSource.isPlaying)
        {
            action();
        }
    }

    // ランダム再生
    private void RandomSE(int audioIndexMin, int audioIndexMax, AudioClip[] audio)
    {
        // The +1 makes the maximum index reachable: min 3 and max 5 pick 3, 4 or 5.
        int audioIndex = UnityEngine.Random.Range(audioIndexMin, audioIndexMax + 1);
        audioSource.PlayOneShot(audio[audioIndex]);
    }

    // 当たり判定
    private void OnTriggerEnter(Collider other)
    {
        // コライダーと衝突したのがプレイヤーかガールであるか
        if (other.CompareTag("Player") || other.CompareTag("Girl"))
        {
            // Touching the player or girl kills the enemy only when player.ikActive is set, the
            // enemy is fully visible and tutorialSceneCanDead is on. The girl flash effect is
            // triggered right after.
            if (player.ikActive)
            {
                if (enemyAlpha.visibleState == VisibleState.Visible && tutorialSceneCanDead)
                {
                    Die(enemyManager.respownWaitTime, false);
                    FindObjectOfType<GirlFlash>().GFDE();
                }
            }
        }

        // A water bullet cancels any running fade and makes the enemy fully visible, with its
        // visible timer restarted from 0.
        if (other.CompareTag("WaterBullet"))
        {
            if (enemyAlpha.fadeCoroutine != null)
            {
                StopCoroutine(enemyAlpha.fadeCoroutine);
            }
            audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.Materialize]);
            enemyAlpha.AlphaVisibleStateChange(1.0f, VisibleState.Visible);
            enemyAlpha.VisibleTime_ = 0;
        }
    }

    /// <summary>
    /// Colliding with the player while player.ikActive is off sets isCollide, which halts the AI
    /// branch of Update.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // プレイヤーのアクターかラバーガールが近くに寄れば見えるようにしちゃうお
        if (collision.collider.CompareTag("Player"))
        {
            if (!(player.ikActive))
            {
                isCollide = true;
            }
        }
    }

    public bool GetIsDead
    {
        get { return isDead; }
    }

    public bool GetDraggedSpawn
    {
        get { return draggedSpawn; }
    }

    /// <summary>
    /// Only in the Drag state are both hands pulled fully (weight 1) onto the manager's anchors; a
    /// missing anchor leaves that hand to the animation.
    /// </summary>
    private void OnAnimatorIK(int layerIndex)
    {
        if (moveState == MoveState.Drag)
        {
            if (enemyManager.rightHandAnchor != null)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKPosition(AvatarIKGoal.RightHand, enemyManager.rightHandAnchor.position);
                animator.SetIKRotation(AvatarIKGoal.RightHand, enemyManager.rightHandAnchor.rotation);
            }

            if (enemyManager.leftHandAnchor != null)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftHand, enemyManager.leftHandAnchor.position);
                animator.SetIKRotation(AvatarIKGoal.LeftHand, enemyManager.leftHandAnchor.rotation);
            }
        }
    }

    // キャラクターが指定したオブジェクトの視認距離に入っているか
    private bool IsCharacterInViewDistance(GameObject lookPoint)
    {
        // Measured in full 3D from eyePoint, so height differences count toward viewDistance.
        float distance = Vector3.Distance(lookPoint.transform.position, eyePoint.position);
        return distance <= viewDistance;
    }

    // キャラクターが視界の角度内に入っているか
    private bool IsCharacterInViewAngle(GameObject lookPoint)
    {
        // Vector3.Angle returns 0 to 180, so this is true inside a cone of half-angle viewAngle
        // around eyePoint's forward.
        Vector3 direction = lookPoint.transform.position - eyePoint.position;
        float angle = Vector3.Angle(eyePoint.forward, direction);

        return Mathf.Abs(angle) <= viewAngle;
    }

    // 指定したキャラクターと遮蔽物無く当たった時にtrueを返す
    private bool CanHitRayToCharacter(GameObject character, GameObject lookPoint)
    {
        // Only the first collider hit along the ray counts. Sight is granted when its tag equals
        // the character's tag, so any collider in between blocks the view. The hit tag is copied
        // into the debug field.
        Vector3 direction = lookPoint.transform.position - eyePoint.position;//プレイヤーの位置をdirectionに保存

        RaycastHit hitRay;
        bool isHit = Physics.Raycast(eyePoint.position, direction, out hitRay);//レイキャストを投げて当たり判定が生じているか保存

        // レイが当たったオブジェクトと指定したオブジェクトのタグが一致
        if (hitRay.collider)
        {
            hit = hitRay.collider.tag;
        }
        return isHit && hitRay.collider.CompareTag(character.tag);
    }
    // 指定したキャラクターを直線方向、視認距離、角度で視認できているか判定を行う
    // 見ていたらtrue、じゃなければfalse
    private bool CanSeePlayerSide(GameObject character, GameObject lookPoint)
    {
        //指定したキャラクターが距離に入っていないならreturn
        if (!IsCharacterInViewDistance(lookPoint))
        {
            // The checks run from cheapest to most costly, so the raycast only happens for a
            // character already inside range and cone.
            return false;
        }

        //指定したキャラクターが視認角度に入っていないならreturn
        if (!IsCharacterInViewAngle(lookPoint))
        {
            return false;
        }

        // キャラクターとエネミーの髪が当たっていない時
        if (!CanHitRayToCharacter(character, lookPoint))
        {
            return false;
        }

        return true;
    }

    // 最初のα値チェック
    private void FirstAlphaCheck()
    {
        // チュートリアルは直で見えるようにする
        if (tutorialSceneRespown)
        {
            // The tutorial flag is consumed by the first Initialize, so only the opening spawn is
            // forced visible; later respawns use the other branches.
            tutorialSceneRespown = false;
            enemyAlpha.AlphaVisibleStateChange(1.0f, VisibleState.Visible);
        }
        else if (player.ikActive)//ガールを持っていたら
        {
            enemyAlpha.AlphaVisibleStateChange(0.0f, VisibleState.Invisible);
        }
        else //ガールを持っていなければ
        {
            enemyAlpha.AlphaVisibleStateChange(enemyManager.halfVisibleAlpha, VisibleState.Half_Visible);
        }
    }

    // Gameobjectが登録する行動状態の遷移
    private void ActionCommandUpdate()
    {
        // Dispatches the current patrol command. Idle asks ChangeActionCommandState for a new one,
        // which returns at once when there are no destinations.
        switch (actionCommandState)
        {
            case ActionCommandState.Wait:
                ActionCommand_Wait();
                break;

            case ActionCommandState.Idle:
                ChangeActionCommandState();
                break;

            case ActionCommandState.Turn:
                ActionCommand_Turn(rotateSpeed, rotationValue, 1.0f);
                break;

            case ActionCommandState.Move:
                MoveToDestination();
                break;

            case ActionCommandState.Look:
                ActionCommand_Look(rotateSpeed);
                break;
        }
    }

    // ActionCommandStateのリセット
    // destinationが存在していれば行動状態を移動に
    // destinationが存在しなければ行動状態を待機に
    private bool ResetActionCommandState()
    {
        // The return value tells callers whether SetNewDestination can be used, since an empty
        // array would make its modulo throw.
        if (destination.Length >= 1)
        {
            actionCommandState = ActionCommandState.Move;
        }
        else
        {
            actionCommandState = ActionCommandState.Idle;
        }

        return (destination.Length >= 1);
    }

    // ActionCommandStateをCheckChangeActionCommandStateに移行するかどうかの判定
    private bool CheckChangeActionCommandState()
    {
        // destinationの命令リスト(actionList)数を参照して
        // リストが0であればfalse、1個以上あればtrueを返していく
        if (destination[destinationIndex].GetComponent<Destination>().actionList.Count == 0)
        {
            // Each destination needs a Destination component; an empty actionList means the point
            // is passed through without stopping.
            return false;
        }

        return true;
    }

    // ActionCommandStateを実行する＝アクションで指定する命令を実行する
    private void ChangeActionCommandState()
    {
        // Entries look like "Name#value". For example "Turn#90" sets a target yaw 90 degrees past
        // the current one, "Wait#2" waits 2 seconds, "Move" heads to the next point, and "Look"
        // faces the next point in the ring. float.Parse uses the current culture and throws on bad
        // text, and an unknown name leaves the state unchanged.
        if (destination.Length == 0)
        {
            return;
        }

        // destinationに設定されているActionCommandStateを取得する
        string[] action = destination[destinationIndex].GetComponent<Destination>().actionList[actionIndex].Split(new char[] { '#' });

        // 取得したActionCommandStateの設定状態により、ActionCommandStateの
        // 値（actionCommandState）を変更する
        switch (action[0])
        {
            // destinationに到着した時に方向転換させる
            case "Turn":
                actionCommandState = ActionCommandState.Turn;
                turnValue = float.Parse(action[1]);
                rotationValue = Quaternion.Euler(0, transform.eulerAngles.y + turnValue, 0);
                break;

            // destinationに到着した時にしばらく待機させる
            case "Wait":
                actionCommandState = ActionCommandState.Wait;
                waitTime = 0;
                waitValue = float.Parse(action[1]);
                break;

            // destinationに到着した時にdestinationを変更させる、
            // 設定した通り、ぐるぐるさせる
            case "Move":
                actionCommandState = ActionCommandState.Move;
                SetNewDestination();
                break;

            // destinationに到着した時にある場所を向かせる
            case "Look":
                actionCommandState = ActionCommandState.Look;
                directionValue = destination[(destinationIndex + 1) % destination.Length].transform.position - transform.position;
                break;

            default:
                break;
        }
    }

    // ActionCommandState -----Wait-----
    private void ActionCommand_Wait()
    {
        // The timer counts up from 0, which ChangeActionCommandState set, until waitValue; the
        // agent stays stopped until a later Move command restarts it.
        waitTime += Time.deltaTime;
        agent.isStopped = true;

        if (waitTime >= waitValue)
        {
            ActionIndexIncrease();
        }
    }

    // ActionCommandState -----Turn------
    private void ActionCommand_Turn(float rotateSpeed, Quaternion rotation, float remainAngle)
    {
        // Steps by rotateSpeed degrees each frame, not scaled by frame time, and advances the list
        // once the computed angle falls below remainAngle (1 from ActionCommandUpdate).
        agent.isStopped = true;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotateSpeed);

        if (Mathf.Abs(Vector3.Angle(transform.rotation * transform.forward, rotation * transform.forward)) < remainAngle)
        {
            ActionIndexIncrease();
        }
    }

    // ActionCommandState -----LookAt------
    private void ActionCommand_Look(float rotateSpeed)
    {
        // Turns at rotateSpeed radians per second toward the captured direction, and moves on when
        // within 10 degrees.
        agent.isStopped = true;
        transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, directionValue, rotateSpeed * Time.deltaTime, 0.0f));

        if (Mathf.Abs(Vector3.Angle(transform.forward, directionValue)) < 10)
        {
            ActionIndexIncrease();
        }
    }

    // 行動状態（actionCommandState）を次に進める
    // リストの最後まで実行したらactionIndexを0に戻して、
    // リストの０番目から命令を実行させる
    private void ActionIndexIncrease()
    {
        // Example with a 2-entry list: 0 becomes 1 and that command starts; 1 becomes 2, which
        // reaches the count, so the index wraps to 0, the state becomes Move and the next
        // destination is chosen.
        actionIndex += 1;

        if (actionIndex >= destination[destinationIndex].GetComponent<Destination>().actionList.Count)
        {
            actionIndex = 0;

            if (ResetActionCommandState())
            {
                SetNewDestination();
            }
        }
        else
        {
            ChangeActionCommandState();
        }
    }
}
