/*
 * Drives one enemy on a NavMesh. It patrols a ring of waypoints that can carry scripted actions,
 * and it spots the player or the girl with a distance, angle and raycast test. It then moves
 * through vigilance, chase, lost-sight, afraid, drag and end states. Update first checks the
 * shared EnemyManager's isUpdate flag, then runs either the respawn countdown or the player-side
 * overrides followed by the per-state method. Turning and pulling run as coroutines, and their
 * handles are kept in fields so any state change can stop them. EnemyManager.DraggingGirl stops
 * this code from starting a drag while any drag is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Start and Die index renderer[0], renderer[1], collider[0] and collider[1] directly, so the
/// object needs at least two child SkinnedMeshRenderers and two Colliders. It also needs
/// EnemyAlpha, EnemyEyeFade, NavMeshAgent, Animator and AudioSource on the same object.
/// </summary>
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Every element must carry a Destination component, because its actionList is read on arrival.
    /// Initialize resets the index to 0 and then calls SetNewDestination, so with three waypoints
    /// the first leg heads to element 1; with one waypoint it heads to element 0.
    /// </summary>
    [Header("必ずDestinationには一つ以上の要素を設定してください")]
    [Header("デフォルトでは、敵の子にあるFirstPointが、初期地点として設定されています")]
    [Header("これが、スタート時及びリスポーン時、巡回から戻ってくる位置になります")]
    [Header("目的地到着後の行動は、Destinationプレハブを置くことで設定できます")]
    public Transform[] destination;

    public MoveState moveState;
    /// <summary>
    /// Straight-line distance from eyePoint to a look point, inclusive, in world units.
    /// </summary>
    public float viewDistance;
    /// <summary>
    /// Half-angle in degrees, compared against Vector3.Angle from eyePoint.forward; 60 gives a
    /// 120-degree cone.
    /// </summary>
    public float viewAngle;
    public float normalSpeed = 0;
    public float chaseSpeed = 0;
    /// <summary>
    /// Used two ways. Chase and Look pass it to Vector3.RotateTowards as radians per second, scaled
    /// by deltaTime. The Turn command passes it to Quaternion.RotateTowards as degrees per frame,
    /// with no deltaTime.
    /// </summary>
    public float rotateSpeed;
    /// <summary>
    /// Origin of every view test and raycast; its forward is the axis of the view cone.
    /// </summary>
    public Transform eyePoint;
    /// <summary>
    /// Sub-state that only runs while moveState is NormalMove; ActionCommandUpdate dispatches on
    /// it.
    /// </summary>
    public ActionCommandState actionCommandState;

    [Header("これはデモ用のプレイシーンですか?")]
    public bool isDemoScene;

    [SerializeField]
    [Header("以下は出力テスト")]
    float angleTo;
    [SerializeField]
    string hit;
    GameObject dragEffectClone;
    GameObject deadEffectClone;

    EnemyEyeFade eyeFade;
    Animator animator;
    GameObject girlObj;
    /// <summary>
    /// Index into destination; SetNewDestination advances it with wraparound.
    /// </summary>
    int destinationIndex;
    /// <summary>
    /// Index into the current waypoint's actionList; it returns to 0 whenever the list ends or a
    /// Move action runs.
    /// </summary>
    int actionIndex;
    NavMeshAgent agent;
    SkinnedMeshRenderer[] renderer;
    Collider[] collider;
    Color color;

    #region ActionCommand変数
    /// <summary>
    /// Degrees added to the current yaw by a Turn action.
    /// </summary>
    float turnValue;
    /// <summary>
    /// Absolute target rotation built from turnValue when the Turn action starts.
    /// </summary>
    Quaternion rotationValue;
    /// <summary>
    /// Seconds a Wait action holds, compared against waitTime.
    /// </summary>
    float waitValue;
    /// <summary>
    /// directionValue is the world-space vector toward the next waypoint, captured when a Look
    /// action starts.
    /// </summary>
    Vector3 positionValue, directionValue;
    #endregion
    #region 時間管理変数
    /// <summary>
    /// Each timer adds up Time.deltaTime and is reset when its state is entered; Initialize zeroes
    /// all of them.
    /// </summary>
    float waitTime, vigilanceTime, cantSeeTime, chasingTime, respawnTime;
    /// <summary>
    /// respawnWait is the countdown length handed to DyingUpdate, set by Die or Die_GirlRescued.
    /// </summary>
    float visibleChangeTime, fedeTime, respawnWait;
    #endregion


    GameObject playerObj;
    Player player;
    /// <summary>
    /// Target of vigilance and chase; it is set to null after a rescue.
    /// </summary>
    GameObject currentSeeingCharacter;
    GameObject playerLook;
    GameObject girlLook;
    bool isDead;
    /// <summary>
    /// Spawn position taken in Start; respawn teleports back here.
    /// </summary>
    Vector3 firstPosition;
    /// <summary>
    /// Height reference for a drag. Rising above its y counts as a rescue, and sinking below y
    /// minus dragDepth ends the drag.
    /// </summary>
    Vector3 dragFirstPosition;
    /// <summary>
    /// Set by a collision with the player while ikActive is false. Chase uses it to halt the agent
    /// while the target is out of sight.
    /// </summary>
    bool isCollide;
    /// <summary>
    /// Handles are kept so each new turn or pull can stop the earlier one; TurnCoroutine loops
    /// forever and has to be stopped.
    /// </summary>
    IEnumerator turn, turnForDrag, pullGirl, turnNotice, eyeFadeCoroutine;
    EnemyManager enemyManager;
    /// <summary>
    /// Once true, the dead enemy keeps counting toward respawn even when the manager's notRespown
    /// is set.
    /// </summary>
    bool draggedSpawn;
    float pullPower;
    Vector3 pullPosition;
    /// <summary>
    /// Makes sure the player-facing turn starts only once per drag.
    /// </summary>
    bool playerTurn;
    AudioSource audioSource;
    EnemyAlpha enemyAlpha;
    /// <summary>
    /// Gates OnAnimatorIK; it is true from DragInitialize until a rescue.
    /// </summary>
    bool handIK;
    /// <summary>
    /// Holds the agent's stop flag from the last running frame, so that resuming after a pause
    /// restores it.
    /// </summary>
    bool agentStop;

    private void Start()
    {
        // Initialize uses agent, animator, enemyAlpha, player and enemyManager, so all of them
        // must be assigned before the call below. A missing tag or look-point child makes the
        // chained GetComponent or .gameObject access throw.
        enemyAlpha = GetComponent<EnemyAlpha>();
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        eyeFade = GetComponent<EnemyEyeFade>();
        firstPosition = transform.position;
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        actionIndex = 0;

        renderer = GetComponentsInChildren<SkinnedMeshRenderer>();
        collider = GetComponents<Collider>();
        color = renderer[0].material.color;

        playerObj = GameObject.FindGameObjectWithTag("Player");
        playerLook = playerObj.transform.Find("PlayerLookPoint").gameObject;
        player = playerObj.GetComponent<Player>();
        girlObj = GameObject.FindGameObjectWithTag("Girl");
        girlLook = girlObj.transform.Find("GirlLookPoint").gameObject;
        isDead = false;
        handIK = false;
        Initialize();
        isCollide = false;
        draggedSpawn = false;
        audioSource = GetComponent<AudioSource>();
        RandomSE((int)EnemyVoiceNumber.Walk01, (int)EnemyVoiceNumber.Walk03, enemyManager.voiceClips);

        // Taken after Initialize so that the first pause and resume keep the patrol's stop state.
        agentStop = agent.isStopped;
    }

    private void Update()
    {
        // While the manager pauses updates, the agent is halted every frame and all logic is
        // skipped. On resume, isStopped is restored from agentStop, which was saved at the end of
        // the last running frame.
        if (!enemyManager.isUpdate)
        {
            // A disabled agent (during a drag) can't be stopped.
            if (agent.enabled)
                agent.isStopped = true;
            return;
        }
        else
        {
            if (agent.enabled)
            {
                agent.isStopped = agentStop;
            }
        }

        if (isDead)
        {
            // While dead, the countdown is frozen if notRespown is set, unless this death already
            // counts as a dragged spawn. Setting draggedSpawn below means that turning notRespown
            // on later cannot freeze a countdown that has already started.
            if (enemyManager.notRespown && !draggedSpawn)
                return;

            draggedSpawn = true;
            DyingUpdate(respawnWait);
            eyeFade.VisibleEyeOff();
            return;
        }

        // Because && binds tighter than ||, this reads as: a Player-tagged object exists, or a
        // Girl-tagged object exists and isCollide is false. Both lookups run every frame.
        if (GameObject.FindGameObjectWithTag("Player") || GameObject.FindGameObjectWithTag("Girl") && !isCollide)
        {
            // Visibility is updated before the eye glow and the afraid check below read
            // visibleState.
            enemyAlpha.AlphaUpdate();

            if (enemyAlpha.visibleState == VisibleState.Visible && moveState != MoveState.Afraid)
            {
                eyeFade.VisibleEyeOn();
            }
            else 
            {
                eyeFade.VisibleEyeOff();
            }


            // The drag states ignore player-side overrides, so fear or a second drag cannot
            // interrupt a drag in progress.
            if (moveState != MoveState.Drag && moveState != MoveState.TurnForDrag && moveState != MoveState.End)
            {
                StateChangeFromPlayerSide();
            }

            MoveUpdate();
        }

        if(agent.enabled)
        {
            agentStop = agent.isStopped;
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Initialize()
    {
        // Runs at Start and again on respawn. It sets the patrol speed and state, zeroes every
        // timer, sets the starting visibility, and then points the agent at the next waypoint.
        // With no waypoints, the command state stays Idle. actionIndex is not reset here.
        agent.speed = normalSpeed;
        destinationIndex = 0;
        moveState = MoveState.NormalMove;
        actionCommandState = ActionCommandState.Idle;
        waitTime = 0;
        enemyAlpha.VisibleTime_ = 0;
        vigilanceTime = 0;
        cantSeeTime = 0;
        chasingTime = 0;
        respawnTime = 0;

        FirstAlphaCheck();
        animator.SetTrigger("Stand");

        if (ResetActionCommandState())
        {
            SetNewDestination();
        }
    }

    /// <summary>
    /// Updateごとに呼ばれる敵の移動処理
    /// </summary>
    void MoveUpdate()
    {
        switch (moveState)
        {
            case MoveState.NormalMove:
                NormalMove();
                break;

            case MoveState.Vigilance:
                Vigilance();
                break;

            case MoveState.Notice:
                Notice();
                break;

            case MoveState.Chase:
                Chase();
                break;

            case MoveState.Afraid:
                Afraid();
                break;

            case MoveState.CantSee:
                CantSee();
                break;

            case MoveState.TurnForDrag:
                TurnForDrag();
                break;

            case MoveState.Drag:
                // A negative speed sinks the enemy, here by 0.2 units per second through
                // transform.Translate.
                DragGirl(-0.2f);
                break;

            // End is terminal: nothing changes moveState again.
            case MoveState.End:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 通常時の処理
    /// </summary>
    void NormalMove()
    {
        // The waypoint actions run before the sight check, so a sighting this frame overrides
        // whatever the action just set.
        ActionCommandUpdate();

        AudioCheck(() =>
        {
            RandomSE((int)EnemyVoiceNumber.Walk01, (int)EnemyVoiceNumber.Walk03, enemyManager.voiceClips);
        });

        // 探索してプレイヤーサイドを見つけたとき
        if (FindPlayerSideCharacter() != null)
        {
            // The girl takes priority over the player when both pass the view test.
            currentSeeingCharacter = FindPlayerSideCharacter();

            // 巡回及び時間をリセット
            vigilanceTime = 0;

            // 目のマテリアルを変える
            eyeFade.FlashEye();

            // 警戒アニメーションに移行
            animator.SetTrigger("Vigilance");

            // 見つけた対象の方へ顔を向ける
            if (turn != null)
            {
                StopCoroutine(turn);
            }
            // The coroutine stops the agent and keeps turning toward the target until Vigilance or
            // another state stops it.
            turn = TurnCoroutine(currentSeeingCharacter, enemyManager.vigilanceRotationSpeed);
            StartCoroutine(turn);

            audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Discovery]);
            moveState = MoveState.Vigilance;
        }

        // Velocity magnitude is never negative, so the animator gets values from 0 to 1, and any
        // speed above 1 reads as 1.
        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));
    }

    /// <summary>
    /// 警戒状態の処理
    /// </summary>
    void Vigilance()
    {
        // The agent stays halted for the whole vigilance period, and the turn coroutine faces the
        // target meanwhile.
        agent.isStopped = true;

        vigilanceTime += Time.deltaTime;

        // 待機時間を過ぎたら追跡状態に移行
        if (vigilanceTime >= enemyManager.vigilanceWaitTime)
        {
            // TurnCoroutine never ends by itself, so it has to be stopped before the chase takes
            // over the rotation.
            if (turn != null)
            {
                StopCoroutine(turn);
            }
            agent.isStopped = false;
            animator.SetTrigger("Run");

            // 目的地を追跡対象に変更
            agent.speed = chaseSpeed;
            chasingTime = 0;
            agent.SetDestination(currentSeeingCharacter.transform.position);
            moveState = MoveState.Chase;
        }
        // 対象がプレイヤーの場合
        else if (currentSeeingCharacter == playerObj)
        {
            // 見られている対象が女の子だった場合は移行
            if (FindPlayerSideCharacter() == girlObj)
            {
                // The target can switch from player to girl but not back. vigilanceTime is not
                // reset, so the switch does not lengthen the wait.
                currentSeeingCharacter = girlObj;
                if (turn != null)
                {
                    StopCoroutine(turn);
                }
                turn = TurnCoroutine(currentSeeingCharacter, enemyManager.vigilanceRotationSpeed);
                StartCoroutine(turn);
            }
        }

    }

    /// <summary>
    /// プレイヤー側の注目処理
    /// </summary>
    void Notice()
    {
        // 注目中にプレイヤー側が入れ替わった場合
        if (currentSeeingCharacter == playerObj && FindPlayerSideCharacter() == girlObj)
        {
            print("look");
            // Notice is normally left by the TurnNotice coroutine. This path only handles the girl
            // coming into view during that turn, cutting the turn short and chasing her at once.
            currentSeeingCharacter = girlObj;

            if (turnNotice != null)
            {
                StopCoroutine(turnNotice);
            }

            agent.isStopped = false;
            animator.SetTrigger("Run");

            // 目的地を追跡対象に変更
            agent.speed = chaseSpeed;
            chasingTime = 0;
            agent.SetDestination(currentSeeingCharacter.transform.position);
            moveState = MoveState.Chase;
        }
    }

    /// <summary>
    /// 追跡状態の処理
    /// </summary>
    void Chase()
    {
        // 対象がプレイヤーだったときはRayを出し続ける
        if (currentSeeingCharacter == playerObj && FindPlayerSideByRay() == playerObj ||
            currentSeeingCharacter == girlObj && FindPlayerSideByRay() == girlObj)
        {
            // When a plain ray, with no distance or angle limit, reaches the current target, the
            // agent's velocity is overridden to head straight at it. The direction is flattened to
            // the enemy's own height, and the body turns at rotateSpeed radians per second.
            Vector3 direction = new Vector3(currentSeeingCharacter.transform.position.x, transform.position.y, currentSeeingCharacter.transform.position.z) - transform.position; ;
            Vector3 newDirection = Vector3.RotateTowards(transform.forward, direction, rotateSpeed * Time.deltaTime, 0);

            agent.velocity = direction.normalized * chaseSpeed;
            transform.rotation = Quaternion.LookRotation(newDirection);
        }

        // 再設定
        agent.SetDestination(currentSeeingCharacter.transform.position);
        // The destination is refreshed every frame, so the chase tracks a moving target.
        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));

        // 追跡
        if (FindPlayerSideCharacter() == null)
        {
            // This branch runs only when the full view test finds nobody. The timer then counts
            // how long the target has been out of sight.
            agent.isStopped = false;

            chasingTime += Time.deltaTime;

            // After bumping the player, the agent stays halted while the target is unseen.
            if (isCollide)
            {
                agent.isStopped = true;
            }

            // With chasingTime set to 3, the enemy gives up after 3 seconds out of sight. It also
            // gives up at once while any enemy is dragging the girl.
            if (chasingTime >= enemyManager.chasingTime || enemyManager.DraggingGirl)
            {
                // 見失い状態に移行
                animator.SetTrigger("Stand");
                moveState = MoveState.CantSee;
                cantSeeTime = 0;
                isCollide = false;
            }
        }
        else
        {
            if (currentSeeingCharacter == playerObj && FindPlayerSideCharacter() == girlObj)
            {
                currentSeeingCharacter = girlObj;
            }
            else if (enemyManager.DraggingGirl)
            {
                // 見失い状態に移行
                animator.SetTrigger("Stand");
                moveState = MoveState.CantSee;
                cantSeeTime = 0;
            }

            // Any sighting resets the out-of-sight timer.
            agent.isStopped = false;
            chasingTime = 0;
        }
    }

    /// <summary>
    /// 恐怖状態の処理
    /// </summary>
    void Afraid()
    {
        // The afraid voice repeats whenever the audio source is silent.
        AudioCheck(() =>
        {
            audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Afraid]);
        });

        // 見失った場合や声をかけられた場合、距離が離れていた場合、通常状態に移行
        if (enemyAlpha.visibleState != VisibleState.Visible || !player.ikActive ||
            Vector3.Distance(new Vector3(girlObj.transform.position.x, 0, girlObj.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z)) > enemyManager.afraidDistance)
        {
            // Fear ends if the enemy is not fully visible, if ikActive is off, or if the girl is
            // further than afraidDistance on the ground plane. The enemy then returns to patrol at
            // normal speed.
            vigilanceTime = 0;
            cantSeeTime = 0;
            chasingTime = 0;
            agent.isStopped = false;
            animator.SetBool("IsAfraid", false);
            animator.SetTrigger("Stand");

            agent.speed = normalSpeed;
            moveState = MoveState.NormalMove;
        }
        else
        {
            // 目を点滅させる
            // One flash at a time: FlashEye clears the handle when it has flashed.
            if (!eyeFade.IsIntensityGreaterZero() && eyeFadeCoroutine == null)
            {
                // The eye flashes once the intensity has faded to zero, after a 0.5-second delay.
                eyeFadeCoroutine = FlashEye();
                StartCoroutine(eyeFadeCoroutine);
            }
        }
    }

    /// <summary>
    /// 見失った場合の処理
    /// </summary>
    void CantSee()
    {
        // The enemy stands still for a fixed 2 seconds before resuming patrol.
        agent.isStopped = true;

        cantSeeTime += Time.deltaTime;
        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));

        // Patrol resumes toward the current waypoint without advancing it, and the action list
        // starts from its first entry.
        if (cantSeeTime >= 2.0f)
        {
            vigilanceTime = 0;
            actionIndex = 0;
            ResetActionCommandState();
            agent.speed = normalSpeed;
            agent.SetDestination(destination[destinationIndex].position);
            moveState = MoveState.NormalMove;
        }
        // もう一回プレイヤーサイドを見つけた時は再度警戒する
        else if (FindPlayerSideCharacter() != null && !enemyManager.DraggingGirl)
        {
            // Unlike NormalMove, no turn coroutine starts here, so the enemy keeps its facing
            // while vigilant.
            currentSeeingCharacter = FindPlayerSideCharacter();

            // 巡回及び時間をリセット
            vigilanceTime = 0;
            chasingTime = 0;

            eyeFade.FlashEye();
            animator.SetTrigger("Vigilance");

            audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Discovery]);
            moveState = MoveState.Vigilance;
        }
    }

    /// <summary>
    /// 女の子の方を向くまたは探す
    /// </summary>
    void TurnForDrag()
    {
        // If ikActive is set again before the turn completes, the drag attempt is abandoned and
        // other enemies may drag again. The agent is re-enabled in case the drag had already disabled it.
        if (player.ikActive)
        {
            // Clearing DraggingGirl lets this or any other enemy start a drag again.
            enemyManager.DraggingGirl = false;
            vigilanceTime = 0;
            cantSeeTime = 0;
            chasingTime = 0;
            agent.enabled = true;
            animator.SetTrigger("Stand");

            if (turnForDrag != null)
            {
                StopCoroutine(turnForDrag);
            }

            agent.speed = normalSpeed;
            moveState = MoveState.NormalMove;
        }
    }

    /// <summary>
    /// プレイヤー側からの状態変化
    /// </summary>
    void StateChangeFromPlayerSide()
    {
        // 恐れている場合
        if (enemyAlpha.visibleState == VisibleState.Visible && player.ikActive)
        {
            // Distance is measured on the XZ plane only, so a height difference between enemy and
            // girl is ignored.
            if (Vector3.Distance(new Vector3(girlObj.transform.position.x, 0, girlObj.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z)) <= enemyManager.afraidDistance)
            {
                if (moveState != MoveState.Afraid)
                {
                    audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Afraid]);

                    // 注目中だった場合
                    if (turnNotice != null)
                    {
                        StopCoroutine(turnNotice);
                    }
                    // 警戒中だった場合
                    if (turn != null)
                    {
                        StopCoroutine(turn);
                    }

                    waitTime = 0;
                    vigilanceTime = 0;
                    cantSeeTime = 0;
                    chasingTime = 0;
                    respawnTime = 0;
                    agent.isStopped = true;
                    animator.SetBool("IsAfraid", true);
                    moveState = MoveState.Afraid;
                }
                // The early return makes fear win over the drag check whenever both distances are
                // met.
                return;
            }
        }
        // プレイヤー側がドラッグしようとしている場合
        if (moveState != MoveState.Afraid && !enemyManager.DraggingGirl)
        {
            // The drag check does not need visibility or ikActive. Any enemy within dragDistance
            // of the girl can start one while no drag is running.
            if (Vector3.Distance(new Vector3(girlObj.transform.position.x, 0, girlObj.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z)) <= enemyManager.dragDistance)
            {
                // 注目中だった場合
                if (turnNotice != null)
                {
                    StopCoroutine(turnNotice);
                }
                // 警戒中だった場合
                if (turn != null)
                {
                    StopCoroutine(turn);
                }

                // The enemy claims the shared drag flag and clears ikActive. The turn coroutine
                // faces the girl and only calls DragInitialize once the turn is complete.
                enemyManager.DraggingGirl = true;
                player.ikActive = false;
                agent.isStopped = true;
                animator.SetTrigger("Turn");

                if (turnForDrag != null)
                {
                    StopCoroutine(turnForDrag);
                }
                turnForDrag = TurnForDrag(girlObj, enemyManager.dragRotationSpeed);
                StartCoroutine(turnForDrag);
                moveState = MoveState.TurnForDrag;
            }
        }
    }

    /// <summary>
    /// ドラッグ時の初期化処理
    /// </summary>
    void DragInitialize()
    {
        // Disabling the agent lets Translate move the enemy vertically without the NavMeshAgent
        // pulling it back onto the mesh.
        collider[0].enabled = false;
        collider[1].enabled = false;

        dragFirstPosition = transform.position;
        // 乗算して位置調整
        dragEffectClone = Instantiate(enemyManager.dragEffect, transform.position + transform.forward * 0.5f, transform.rotation);
        agent.isStopped = true;
        agent.enabled = false;
        animator.SetTrigger("Drag");
        girlObj.GetComponent<Animator>().SetBool("EnemyCheck", true);

        // Found by name on every drag; if it is absent, aiming is skipped.
        GameObject obj = GameObject.Find("IKHand");
        if (obj)
        {
            obj.transform.LookAt(eyePoint);
        }

        audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.TakeSister]);

        handIK = true;
        // From here, DragGirl runs each frame and sinks the enemy and the girl together. When the
        // player is within 1.5 units of the girl and presses ButtonB or R, a pull coroutine raises
        // them while the sinking continues. With pullSpeed 1, the net rise is 0.8 units per
        // second.
        moveState = MoveState.Drag;
    }

    /// <summary>
    /// ドラッグ中の処理
    /// </summary>
    /// <param name="dragSpeed"></param>
    void DragGirl(float dragSpeed)
    {
        // 闇に落ちきっていない時
        if (transform.position.y >= (dragFirstPosition.y - enemyManager.dragDepth))
        {
            // 妨害される場合を判定
            if ((Input.GetButtonDown("ButtonB") || Input.GetKeyDown(KeyCode.R))
                && Vector3.Distance(new Vector3(playerObj.transform.position.x, 0, playerObj.transform.position.z), new Vector3(girlObj.transform.position.x, 0, girlObj.transform.position.z)) <= 1.5f
                && player.m_PlayerState != PlayerState.DOWN)
            {
                // SE
                if (!player.gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    // The int overload of Random.Range excludes its maximum, so this picks sound 5
                    // or 6.
                    int soundIndex = Random.Range(5, 7);
                    player.gameObject.GetComponent<AudioSource>().PlayOneShot(player.gameObject.GetComponent<PlayerSound>().sounds[soundIndex]);
                }


                // GetButtonDown is true only on the frame of the press, so this branch runs once
                // per press.
                if (!playerTurn)
                {
                    playerTurn = true;
                    StartCoroutine(PlayerLookGirl(girlObj, 50, 1.0f));
                }

                // The coroutine clears pullGirl itself when it finishes, so a later press can
                // start another pull.
                if (pullGirl == null)
                {
                    pullGirl = PullGirlCoroutine(enemyManager.pullSpeed, enemyManager.pullLimit);
                    StartCoroutine(pullGirl);
                }

                girlObj.transform.position = new Vector3(girlObj.transform.position.x, transform.position.y, girlObj.transform.position.z);
                playerObj.GetComponent<Animator>().SetBool("Help", true);
                player.m_PlayerMoveState = PlayerMoveState.NR_GIRLHELP;
            }
            else
            {
                // Translate works in local space, so this moves along the enemy's up axis. The
                // girl's height is locked to the enemy's.
                transform.Translate(0, Time.deltaTime * dragSpeed, 0);
                girlObj.transform.position = new Vector3(girlObj.transform.position.x, transform.position.y, girlObj.transform.position.z);
            }

            // 戻った時
            if (transform.position.y > dragFirstPosition.y)
            {
                // 敵、女の子、プレイヤーの状態を元に戻す
                if(pullGirl != null)
                {
                    // The pull is stopped so it cannot lift the enemy after the teleport back to
                    // dragFirstPosition.
                    StopCoroutine(pullGirl);
                    pullGirl = null;
                }

                // Rescue undoes every drag change on the enemy, the girl and the player before the
                // enemy dies with the rescue respawn delay.
                player.gameObject.GetComponent<AudioSource>().Stop();
                playerTurn = false;
                enemyManager.DraggingGirl = false;
                dragEffectClone.GetComponent<BlackHole>().type = BlackHole.Type.Dead;
                transform.position = dragFirstPosition;
                girlObj.transform.position = new Vector3(girlObj.transform.position.x, dragFirstPosition.y, girlObj.transform.position.z);
                currentSeeingCharacter = null;
                agent.enabled = true;
                animator.SetTrigger("Stand");
                playerObj.GetComponent<Animator>().SetBool("Help", false);
                girlObj.GetComponent<Animator>().SetBool("EnemyCheck", false);
                player.m_PlayerMoveState = PlayerMoveState.MOVE;
                Die_GirlRescued(enemyManager.draggedRespawnWaitTime);
            }
        }
        // 深く沈んだ時
        else
        {
            // Example: starting at y 0 with dragDepth 2 and no help, the enemy reaches this branch
            // after about 10 seconds at 0.2 units per second.
            enemyManager.DragEnd = true;
            dragEffectClone.GetComponent<BlackHole>().type = BlackHole.Type.Dead;
            // 動いたままになっているので、解除する Animator.Updateの後に動かしてるやつ
            playerObj.GetComponent<Animator>().SetBool("Help", false);
            // そのあと動かない
            moveState = MoveState.End;
        }
    }

    /// <summary>
    /// Lifts the enemy at pull units per second until it is max units above where this pull
    /// started. For example, pull 1 and max 0.5 take about half a second, and longer in net terms
    /// because DragGirl keeps sinking it.
    /// </summary>
    IEnumerator PullGirlCoroutine(float pull, float max)
    {
        Vector3 startPos = transform.position;
        while (true)
        {
            transform.Translate(0, Time.deltaTime * pull, 0);

            if(transform.position.y >= startPos.y + max)
            {
                pullGirl = null;
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Destinationへ移動
    /// </summary>
    void MoveToDestination()
    {
        // Arrival means within 0.3 units of the agent's destination on the XZ plane. A waypoint
        // with actions starts them, and one without actions passes straight on to the next.
        agent.isStopped = false;
        if (Vector3.Distance(new Vector3(agent.destination.x, 0, agent.destination.z), new Vector3(transform.position.x, 0, transform.position.z)) <= 0.3f)
        {
            // 目的地に対して行うアクションがある場合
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

    /// <summary>
    /// 新たに目的地を指定する
    /// </summary>
    void SetNewDestination()
    {
        // Wraps around the ring: with three waypoints the index goes 0, 1, 2, 0. Initialize and
        // ActionIndexIncrease call it only after ResetActionCommandState has confirmed at least
        // one element.
        destinationIndex = (destinationIndex + 1) % destination.Length;
        agent.SetDestination(destination[destinationIndex].position);
    }

    /// <summary>
    /// playerSideを見つけた目標を返す
    /// </summary>
    GameObject FindPlayerSideCharacter()
    {
        // Applies the full distance, cone and ray test. The girl is checked first, and she is
        // ignored while any drag is running.
        if (CanSeePlayerSide(girlObj, girlLook) && !enemyManager.DraggingGirl)
        {
            return girlObj;
        }
        else if (CanSeePlayerSide(playerObj, playerLook))
        {
            return playerObj;
        }
        return null;
    }

    /// <summary>
    /// 直接Rayを投げて、playerSideを見つけた目標を返す
    /// </summary>
    /// <returns></returns>
    GameObject FindPlayerSideByRay()
    {
        // Uses the ray alone, with no distance or cone limit, so Chase can keep steering at a
        // target outside the view cone.
        if (CanHitRayToCharacter(girlObj, girlLook) && !enemyManager.DraggingGirl)
        {
            return girlObj;
        }
        else if (CanHitRayToCharacter(playerObj, playerLook))
        {
            return playerObj;
        }
        return null;
    }

    /// <summary>
    /// Clearing the handle after the flash lets Afraid schedule the next one.
    /// </summary>
    IEnumerator FlashEye()
    {
        yield return new WaitForSeconds(0.5f);
        eyeFade.FlashEye();
        eyeFadeCoroutine = null;
    }

    /// <summary>
    /// Loops until stopped. The direction is not flattened, so a height difference also tilts the
    /// enemy. rotationSpeed is in radians per second.
    /// </summary>
    IEnumerator TurnCoroutine(GameObject direction, float rotationSpeed)
    {
        agent.isStopped = true;

        while (true)
        {
            Vector3 directionValue = direction.transform.position - transform.position;
            transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, directionValue, rotationSpeed * Time.deltaTime, 0));
            yield return null;
        }
    }

    /// <summary>
    /// Turns on the XZ plane toward a fixed world point and ends once the remaining angle is under
    /// remainAngle degrees.
    /// </summary>
    IEnumerator TurnToLast(Vector3 direction, float rotationSpeed, float remainAngle)
    {
        while (true)
        {
            Vector3 directionValue = direction - transform.position;
            transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, new Vector3(directionValue.x, 0, directionValue.z), rotationSpeed * Time.deltaTime, 0));

            angleTo = Mathf.Abs(Vector3.Angle(transform.forward, direction));

            if (Mathf.Abs(Vector3.Angle(transform.forward, new Vector3(directionValue.x, 0, directionValue.z))) < remainAngle)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The turn aims at the player's position from the moment of the hit. After it, the enemy
    /// chases whatever currentSeeingCharacter holds then.
    /// </summary>
    IEnumerator TurnNotice(Vector3 direction, float rotationSpeed)
    {
        agent.isStopped = true;
        yield return StartCoroutine(TurnToLast(direction, rotationSpeed, 1.0f));

        agent.isStopped = false;
        animator.SetTrigger("Run");

        // 目的地を追跡対象に変更
        agent.speed = chaseSpeed;
        chasingTime = 0;
        agent.SetDestination(currentSeeingCharacter.transform.position);
        moveState = MoveState.Chase;
    }

    IEnumerator TurnForDrag(GameObject direction, float rotationSpeed)
    {
        agent.isStopped = true;
        // The target height is replaced with the enemy's own y, so only the horizontal bearing
        // matters. If this coroutine is stopped first, DragInitialize never runs.
        yield return StartCoroutine(TurnToLast(new Vector3(direction.transform.position.x, transform.position.y, direction.transform.position.z), rotationSpeed, 1.0f));

        DragInitialize();
    }

    /// <summary>
    /// Turns the player object, not the enemy, until it faces the girl within remainAngle degrees
    /// on the XZ plane.
    /// </summary>
    IEnumerator TurnToLastPlayer(GameObject direction, float rotationSpeed, float remainAngle)
    {
        while (true)
        {
            Vector3 directionValue = direction.transform.position - playerObj.transform.position;

            playerObj.transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(playerObj.transform.forward, new Vector3(directionValue.x, 0, directionValue.z), rotationSpeed * Time.deltaTime, 0));

            if (Mathf.Abs(Vector3.Angle(playerObj.transform.forward, new Vector3(directionValue.x, 0, directionValue.z))) < remainAngle)
            {
                break;
            }
            yield return null;
        }
    }

    IEnumerator PlayerLookGirl(GameObject direction, float rotationSpeed, float remainAngle)
    {
        yield return StartCoroutine(TurnToLastPlayer(direction, rotationSpeed, remainAngle));
    }

    /// <summary>
    /// inner adds a death voice. draggedSpawn_ set to false lets the manager's notRespown hold the
    /// enemy dead. The respawnTime counter is not zeroed here; the last Initialize did that.
    /// </summary>
    public void Die(float respawnTime, bool draggedSpawn_,bool inner)
    {
        if (inner)
        {
            RandomSE((int)EnemyVoiceNumber.Death01, (int)EnemyVoiceNumber.Death02, enemyManager.voiceClips);
        }

        deadEffectClone = Instantiate(enemyManager.deadEffect, transform.position, transform.rotation);

        // 警戒中だった場合
        if (turn != null)
        {
            StopCoroutine(turn);
        }
        // フェードを無理やり止める
        if (eyeFadeCoroutine != null)
        {
            StopCoroutine(eyeFadeCoroutine);
            eyeFadeCoroutine = null;
        }
        eyeFade.IntensityReset();


        isDead = true;
        draggedSpawn = draggedSpawn_;
        renderer[0].enabled = false;
        renderer[1].enabled = false;
        collider[0].enabled = false;
        collider[1].enabled = false;
        // DyingUpdate reads this value every frame until respawn.
        respawnWait = respawnTime;
        agent.isStopped = true;
        enemyAlpha.AlphaVisibleStateChange(0f, VisibleState.Invisible);
        audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.EnemyDeath]);

        animator.SetTrigger("Stand");
    }
    // 救出時の死亡
    void Die_GirlRescued(float respawnTime)
    {
        // フェードを無理やり止める
        if (eyeFadeCoroutine != null)
        {
            StopCoroutine(eyeFadeCoroutine);
            eyeFadeCoroutine = null;
        }
        eyeFade.IntensityReset();
        handIK = false;

        isDead = true;
        // Forcing draggedSpawn means that a rescued enemy respawns even while notRespown is set.
        draggedSpawn = true;
        collider[0].enabled = false;
        collider[1].enabled = false;
        respawnWait = respawnTime;
        agent.isStopped = true;
        animator.SetTrigger("Stand");
        // Here the renderers are hidden only when the fade completes, while Die hides them at
        // once.
        enemyAlpha.FadeStart(VisibleState.Invisible, 0, () => 
        {
            renderer[0].enabled = false;
            renderer[1].enabled = false;
        });
    }


    /// <summary>
    /// 倒された状態になったとき
    /// </summary>
    void DyingUpdate(float respawnTime_)
    {
        // Example: with a 5-second wait, the enemy reappears at firstPosition about 5 seconds
        // after dying. Initialize runs before isDead is cleared and resets the state, timers and
        // waypoint.
        respawnTime += Time.deltaTime;

        animator.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, -1, 1));
        if (respawnTime >= respawnTime_)
        {
            transform.position = firstPosition;
            Initialize();
            audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.Respawn]);
            agent.isStopped = false;
            isDead = false;
            renderer[0].enabled = true;
            renderer[1].enabled = true;
            collider[0].enabled = true;
            collider[1].enabled = true;
        }
    }

    /// <summary>
    /// Runs the action only when the audio source is silent, so per-frame callers do not stack
    /// sounds.
    /// </summary>
    void AudioCheck(System.Action action)
    {
        if (!audioSource.isPlaying)
        {
            action();
        }
    }

    void RandomSE(int audioIndexMin, int audioIndexMax, AudioClip[] audio)
    {
        // Adding 1 makes both bounds inclusive: min 0 and max 2 can give 0, 1 or 2.
        int audioIndex = Random.Range(audioIndexMin, audioIndexMax + 1);
        audioSource.PlayOneShot(audio[audioIndex]);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Touching the player or the girl kills the enemy only while ikActive is on and the enemy
        // is fully visible; otherwise contact does nothing here.
        if (other.CompareTag("Player") || other.CompareTag("Girl"))
        {
            if (player.ikActive && enemyAlpha.visibleState == VisibleState.Visible)
            {
                Die(enemyManager.respownWaitTime, false, true);
                FindObjectOfType<GirlFlash>().GFDE();
            }
        }
        // 敵が水の弾に当たった時
        else if (other.CompareTag("WaterBullet"))
        {
            // フェードを無理やり止める
            if (enemyAlpha.fadeCoroutine != null)
            {
                // The running fade is stopped so it cannot overwrite the forced visibility below.
                StopCoroutine(enemyAlpha.fadeCoroutine);
            }

            audioSource.PlayOneShot(enemyManager.audioClips[(int)EnemyAudioNumber.Materialize]);
            // Resetting VisibleTime_ restarts how long the enemy stays visible.
            enemyAlpha.AlphaVisibleStateChange(1f, VisibleState.Visible);
            enemyAlpha.VisibleTime_ = 0;

            // プレイヤーの方を向いて、追跡状態に移行
            if (moveState == MoveState.NormalMove || moveState == MoveState.CantSee)
            {
                audioSource.PlayOneShot(enemyManager.voiceClips[(int)EnemyVoiceNumber.Discovery]);
                agent.isStopped = true;

                currentSeeingCharacter = playerObj;

                // 注目中だった場合
                if (turnNotice != null)
                {
                    StopCoroutine(turnNotice);
                }

                // Only a patrolling enemy, or one that has lost sight, reacts. It turns at 5
                // radians per second toward the player's position at the moment of the hit.
                turnNotice = TurnNotice(player.transform.position, 5);
                StartCoroutine(turnNotice);
                moveState = MoveState.Notice;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // プレイヤーと衝突した場合
        if (collision.collider.CompareTag("Player"))
        {
            // Remembered until the chase ends, so a chase that has lost sight stops pushing into the player.
            if (!player.ikActive)
            {
                isCollide = true;
            }
        }
    }

    /// <summary>
    /// 倒されているかを返す
    /// </summary>
    public bool GetIsDead { get { return isDead; } }

    /// <summary>
    /// Lets other code read whether the current death counts as a dragged spawn.
    /// </summary>
    public bool GetDraggedSpawn { get { return draggedSpawn; } }

    /// <summary>
    /// Unity calls this during the IK pass. Each hand is pinned only if its anchor exists; a
    /// missing anchor leaves that hand animated.
    /// </summary>
    private void OnAnimatorIK(int layerIndex)
    {
        if (moveState == MoveState.Drag && handIK)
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

    /// <summary>
    /// 視認範囲内にいるか
    /// </summary>
    /// <param name="lookPoint"></param>
    /// <returns></returns>
    bool IsCharacterInViewDistance(GameObject lookPoint)
    {
        float distance = Vector3.Distance(lookPoint.transform.position, eyePoint.position);
        return distance <= viewDistance;
    }

    /// <summary>
    /// 視認角度内にいるか
    /// </summary>
    /// <param name="lookPoint"></param>
    /// <returns></returns>
    bool IsCharacterInViewAngle(GameObject lookPoint)
    {
        // Vector3.Angle already returns 0 to 180, so this compares the unsigned angle with the
        // half-angle viewAngle.
        Vector3 direction = lookPoint.transform.position - eyePoint.position;
        float angle = Vector3.Angle(eyePoint.forward, direction);
        return Mathf.Abs(angle) <= viewAngle;
    }

    /// <summary>
    /// 指定したキャラクターを指しているか
    /// </summary>
    /// <param name="character"></param>
    /// <param name="lookPoint"></param>
    /// <returns></returns>
    bool CanHitRayToCharacter(GameObject character, GameObject lookPoint)
    {
        Vector3 direction = lookPoint.transform.position - eyePoint.position;
        RaycastHit hitCharacter;
        // The ray has no length limit and stops at the first collider, so any object in between
        // blocks sight.
        var isRayHit = Physics.Raycast(eyePoint.position, direction, out hitCharacter);

        if (hitCharacter.collider)
            hit = hitCharacter.collider.tag;

        // Success means the first collider hit has the character's tag, so any object with that
        // tag counts. When nothing is hit, the && stops before reading the null collider.
        return isRayHit && hitCharacter.collider.CompareTag(character.tag);
    }

    /// <summary>
    /// プレイヤーサイドのキャラクターに対して視線が通っているか
    /// </summary>
    /// <param name="character"></param>
    /// <param name="lookPoint"></param>
    /// <returns></returns>
    bool CanSeePlayerSide(GameObject character, GameObject lookPoint)
    {
        // The cheap distance and cone checks run before the raycast.
        if (!IsCharacterInViewDistance(lookPoint)) return false;
        if (!IsCharacterInViewAngle(lookPoint)) return false;
        if (!CanHitRayToCharacter(character, lookPoint)) return false;

        return true;
    }

    /// <summary>
    /// Sets visibility at spawn. A demo scene starts fully visible. Otherwise the enemy is
    /// invisible while ikActive is on and half visible at halfVisibleAlpha while it is off.
    /// </summary>
    void FirstAlphaCheck()
    {
        // デモかどうかで分ける
        if (isDemoScene)
        {
            enemyAlpha.AlphaVisibleStateChange(1, VisibleState.Visible);
        }
        else
        {
            if (player.ikActive)
            {
                enemyAlpha.AlphaVisibleStateChange(0, VisibleState.Invisible);
            }
            else
            {
                enemyAlpha.AlphaVisibleStateChange(enemyManager.halfVisibleAlpha, VisibleState.Half_Visible);
            }
        }
    }

    /// <summary>
    /// ActioinCommandのStateによって処理が変わる
    /// </summary>
    void ActionCommandUpdate()
    {
        switch (actionCommandState)
        {
            case ActionCommandState.Wait:
                ActionCommand_Wait();
                break;

            // Idle retries every frame. With no waypoints, ChangeActionCommandState returns at
            // once, so the enemy stays put.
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

            default:
                break;
        }
    }

    /// <summary>
    /// ActionCommandStateをリセットする
    /// </summary>
    bool ResetActionCommandState()
    {
        // Chooses Move when at least one waypoint exists and Idle otherwise, and returns that same
        // test so callers can guard SetNewDestination.
        if (destination.Length >= 1)
        {
            actionCommandState = ActionCommandState.Move;
        }
        else
        {
            actionCommandState = ActionCommandState.Idle;
        }

        // destinationに要素がある時はtrueを返
        return destination.Length >= 1;
    }

    /// <summary>
    /// アクションを持っているかを調べる
    /// </summary>
    /// <returns></returns>
    bool CheckChangeActionCommandState()
    {
        // An empty list makes the waypoint a pass-through point.
        if (destination[destinationIndex].GetComponent<Destination>().actionList.Count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// ListにあるActionCommandStateに移行する
    /// </summary>
    void ChangeActionCommandState()
    {
        if (destination.Length == 0)
            return;

        // Each entry has the form Name#value. "Turn#90" adds 90 degrees of yaw to the current
        // facing, "Wait#2" holds for 2 seconds, and "Move" drops the rest of the list and heads to
        // the next waypoint. "Look" faces the next waypoint in the ring. An unknown name leaves
        // the state unchanged.
        string[] action = destination[destinationIndex].GetComponent<Destination>().actionList[actionIndex].Split('#');
        switch (action[0])
        {
            case "Turn":
                actionCommandState = ActionCommandState.Turn;
                turnValue = float.Parse(action[1]);
                rotationValue = Quaternion.Euler(0, transform.eulerAngles.y + turnValue, 0);
                break;
            case "Wait":
                actionCommandState = ActionCommandState.Wait;
                waitTime = 0;
                waitValue = float.Parse(action[1]);
                break;
            case "Move":
                actionCommandState = ActionCommandState.Move;
                actionIndex = 0;
                SetNewDestination();
                break;
            case "Look":
                actionCommandState = ActionCommandState.Look;
                // Captured once from the current position and not flattened.
                directionValue = destination[(destinationIndex + 1) % destination.Length].transform.position - transform.position;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 指定した時間だけ止まる
    /// </summary>
    void ActionCommand_Wait()
    {
        // The agent is halted on every frame of the wait.
        waitTime += Time.deltaTime;
        agent.isStopped = true;
        if (waitTime >= waitValue)
        {
            ActionIndexIncrease();
        }
    }

    /// <summary>
    /// 指定した角度向きを変える
    /// </summary>
    /// <param name="rotateSpeed"></param>
    /// <param name="rotation"></param>
    void ActionCommand_Turn(float rotateSpeed, Quaternion rotation, float remainAngle)
    {
        agent.isStopped = true;
        // rotateSpeed is degrees per frame here, so the turn speed depends on frame rate.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotateSpeed);

        // Compares where the current and the target rotation point a shared vector, and finishes
        // within remainAngle, which is 1 degree from ActionCommandUpdate.
        if (Mathf.Abs(Vector3.Angle(transform.rotation * transform.forward, rotation * transform.forward)) < remainAngle)
        {
            ActionIndexIncrease();
        }
    }

    /// <summary>
    /// ある方向を向く
    /// </summary>
    void ActionCommand_Look(float rotateSpeed)
    {
        agent.isStopped = true;
        transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, directionValue, rotateSpeed * Time.deltaTime, 0));

        // Finishes once the facing is within 10 degrees of the target direction.
        if (Mathf.Abs(Vector3.Angle(transform.forward, directionValue)) < 10)
        {
            ActionIndexIncrease();
        }
    }

    void ActionIndexIncrease()
    {
        actionIndex += 1;
        // Example: with the list Wait#1 then Turn#180, the enemy waits 1 second and turns. The
        // index then reaches 2, which equals the count, so it resets to 0 and the enemy heads for
        // the next waypoint.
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
