/*
 * Runs two scripted camera sequences for a boss fight, with IsDirectionBetween telling other code
 * when one is playing. The first-hit sequence waits for ScreenMask to finish closing and shows the
 * boss from a separate camera. It then resets the player and girl to their start positions, glides
 * back to the main camera and reopens the mask. The finishing sequences aim at the player, blink a
 * button sprite and loop a sound, then turn repeated ButtonB presses into a rate from 0 to 1 that
 * drives the girl's glow, camera position and staged smoke. Reaching 1 sends CrystalBreak to the
 * boss after 2.5 seconds, while pausing too long or too often makes the boss attack and sends Kill
 * to the player; Start must run first because it caches every object these steps use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectionCamera : MonoBehaviour
{
    /// <summary>
    /// True from the moment a sequence begins until its coroutine reaches its last line.
    /// </summary>
    public bool IsDirectionBetween { get; private set; }

    private GameObject player;
    private GameObject girl;
    private GameObject boss;

    /// <summary>
    /// Captured in Start so the first-hit sequence can put the player and girl back where the scene
    /// began.
    /// </summary>
    private Vector3 playerInitialPos;
    private Vector3 girlInitialPos;

    /// <summary>
    /// Child object that is switched on only while a sequence is viewing the scene from this
    /// transform.
    /// </summary>
    private GameObject directionCamera;

    /// <summary>
    /// Start enables the _EMISSION keyword on this material so the _EmissionColor writes below
    /// actually glow.
    /// </summary>
    private Renderer girlMesh;

    /// <summary>
    /// Button prompt, hidden in Start and toggled by BlinkButton during the finishing sequences.
    /// </summary>
    private GameObject sprite_b;

    /// <summary>
    /// SummonBlackSmoke reads indices 0 to 2, so each array needs at least three prefabs.
    /// </summary>
    [SerializeField] private GameObject[] playerSmokes;
    [SerializeField] private GameObject[] bossSmokes;

    /// <summary>
    /// Index 0 is the one-shot played on success and index 1 the quiet loop played while the player
    /// is pressing.
    /// </summary>
    [SerializeField] private AudioClip[] audios;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        IsDirectionBetween = false;

        player = GameObject.FindGameObjectWithTag("Player");
        girl = GameObject.FindGameObjectWithTag("Girl");
        // Found by name rather than tag, so the scene object must be named exactly Boss.
        boss = GameObject.Find("Boss");

        playerInitialPos = player.transform.position;
        girlInitialPos = girl.transform.position;

        // Disabling it here keeps it off until a sequence starts.
        directionCamera = transform.Find("directionCamera").gameObject;
        directionCamera.SetActive(false);

        audioSource = GetComponent<AudioSource>();

        girlMesh = girl.transform.Find("Mesh").GetComponent<Renderer>();
        girlMesh.material.EnableKeyword("_EMISSION");

        sprite_b = GameObject.Find("Sprite_B");
        // The sprite is found before being disabled because GameObject.Find does not return
        // inactive objects.
        sprite_b.SetActive(false);
    }

    //ボス初撃演出
    private void DamageDirection()
    {
        // Set before the mask starts closing so callers already see the sequence as running during
        // the close.
        IsDirectionBetween = true;

        FindObjectOfType<ScreenMask>().MaskIn();
        // Started by string, so renaming the coroutine below means updating this string too.
        StartCoroutine("damageDirection");
    }

    //ボス初撃演出
    private IEnumerator damageDirection()
    {
        // MaskIn's coroutine sets IsMoving before MaskIn returns, so this wait lasts for the whole
        // close.
        yield return new WaitUntil(() => GameObject.Find("ScreenMask").GetComponent<ScreenMask>().IsMoving == false);

        // Places the camera 7 units in front of and 4 above the boss, looking at a point 3 above
        // its origin.
        transform.position = boss.transform.position + boss.transform.forward * 7 + boss.transform.up * 4;
        transform.LookAt(boss.transform.position + new Vector3(0, 3,0));
        directionCamera.SetActive(true);

        player.transform.position = playerInitialPos;
        player.transform.rotation = Quaternion.Euler(0, 0, 0);

        girl.transform.position = girlInitialPos;
        girl.transform.rotation = Quaternion.Euler(0, 0, 0);

        GameObject player_camera = GameObject.Find("PlayerCamera");
        // Camera.main is read before the camera is disabled because it would not find a disabled
        // camera afterward.
        GameObject main_camera = Camera.main.gameObject;
        main_camera.SetActive(false);
        // This pitch becomes the rotation the glide ends on.
        player_camera.transform.rotation = Quaternion.Euler(20, 0, 0);

        yield return new WaitForSeconds(2.0f);

        Vector3 start_pos = transform.position;
        // The glide target is the disabled main camera's position, read after the 2-second hold.
        Vector3 end_pos = main_camera.transform.position;

        Quaternion start_qua = transform.rotation;
        Quaternion end_qua = player_camera.transform.rotation;

        GameObject.Find("BossStageManager").SendMessage("CrystalStateUpdate");

        float rate = 0.0f;
        while(rate < 1.0f)
        {
            // At 0.4 per second the glide takes about 2.5 seconds at any frame rate; the last step
            // may pass 1, which both Lerp calls clamp.
            rate += 0.4f * Time.deltaTime;
            transform.position = Vector3.Lerp(start_pos, end_pos, rate);
            transform.rotation = Quaternion.Lerp(start_qua, end_qua, rate);
            yield return null;
        }

        // The main camera comes back only after the glide has reached its end pose, and then the
        // mask opens.
        main_camera.SetActive(true);
        directionCamera.SetActive(false);

        FindObjectOfType<ScreenMask>().MaskOut();

        IsDirectionBetween = false;
    }


    //ボスとどめ演出
    private void LastAttackDirection()
    {
        IsDirectionBetween = true;

        // IsDirectionBetween stays true until this coroutine ends, which on failure includes the
        // whole boss attack.
        StartCoroutine(lastAttackDirection2());
    }
    //ボスとどめ演出
    private IEnumerator lastAttackDirection()
    {
        // The camera sits in front of, above and to the right of the boss, looking at a point 2
        // above the player.
        transform.position = boss.transform.position + boss.transform.forward * 7 + boss.transform.up * 5 + boss.transform.right * 5;
        transform.LookAt(player.transform.position + new Vector3(0, 2, 0));

        // Each character turns toward the boss only on the horizontal plane, because the target
        // keeps that character's own height.
        player.transform.LookAt(new Vector3(boss.transform.position.x, player.transform.position.y, boss.transform.position.z));
        girl.transform.LookAt(new Vector3(boss.transform.position.x, girl.transform.position.y, boss.transform.position.z));

        directionCamera.SetActive(true);
        GameObject.Find("PlayerCamera").SetActive(false);

        float rate = 0.0f;

        // Seconds since the last ButtonB press; over_count counts slow presses, and the loop fails
        // once it exceeds AllowableCount.
        float interval_time = 0.0f;
        int over_count = 0;
        int AllowableCount = 3;
        int BlackSmokeNum = 0;
        Coroutine CameraMoveCoroutine = null;
        // Camera target that moves forward 0.1 units with each press.
        Vector3 end_pos = transform.position;

        // The prompt is placed 2.5 above the player and turned to face along the camera-to-sprite
        // line.
        sprite_b.transform.position = player.transform.position + new Vector3(0, 2.5f , 0);
        sprite_b.transform.forward = (sprite_b.transform.position - transform.position).normalized;
        // Then it is pulled 1 unit back toward the camera.
        sprite_b.transform.position = sprite_b.transform.position + sprite_b.transform.forward * -1;
        // Started by string so that StopCoroutine with the same string can end it.
        StartCoroutine("BlinkButton");

        audioSource.clip = audios[1];
        audioSource.loop = true;
        audioSource.volume = 0.2f;
        audioSource.Play();

        // No time limit applies until the first press arrives.
        yield return new WaitUntil(() => Input.GetButtonDown("ButtonB") == true);

        while (true)
        {
            interval_time += Time.deltaTime;

            // Two seconds without a press forces failure by pushing over_count past the limit.
            if (interval_time >= 2.0f)
            {
                over_count = AllowableCount + 1;
            }

            //キャラ光らせ
            girlMesh.material.SetColor("_EmissionColor", new Color(0.19f, 0.29f, 0.9f) * (rate * 20));


            if (Input.GetButtonDown("ButtonB"))
            {
                // Each press adds about 0.042 at any frame rate, so roughly 24 presses reach 1.
                rate += 2.5f / 60.0f;

                // A press 0.4 seconds or more after the previous one counts as slow; with
                // AllowableCount 3, the fourth slow press fails the sequence.
                if (interval_time >= 0.4f)
                {
                    over_count++;
                }

                interval_time = 0.0f;

                //キャラカメラ前進
                end_pos += transform.forward * 0.1f;
                // The glide is restarted from the current position, so only one glide runs and it
                // heads for the latest target.
                if(CameraMoveCoroutine != null)
                {
                    StopCoroutine(CameraMoveCoroutine);
                }
                CameraMoveCoroutine = StartCoroutine(CameraMove(end_pos));

                //黒い煙
                BlackSmokeNum = SummonBlackSmoke(rate, BlackSmokeNum);
            }


            // Which outcome follows depends only on over_count, so a frame that both fills rate
            // and exceeds the limit counts as failure.
            if (rate >= 1.0f || over_count > AllowableCount)
            {
                break;
            }

            yield return null;
        }

        StopCoroutine("BlinkButton");
        // Stopping the blink can leave the sprite showing, so it is hidden explicitly.
        sprite_b.SetActive(false);
        audioSource.Stop();

        if (over_count <= AllowableCount)
        {
            audioSource.volume = 0.5f;
            audioSource.PlayOneShot(audios[0]);


            // With true, GirlShining keeps brightening the glow from the final rate.
            StartCoroutine(GirlShining(rate, true));

            //クリア
            Invoke("Finish",2.5f);
        }
        else
        {
            // With false, the glow stays fixed at the rate that was reached.
            StartCoroutine(GirlShining(rate,false));

            // The boss swings right, left, right and left one second apart, and Kill goes to the
            // player with the third swing, two seconds in.
            boss.SendMessage("RageVoicePlay");
            boss.SendMessage("SetTriggerAttackRight");
            yield return new WaitForSeconds(1.0f);
            boss.SendMessage("SetTriggerAttackLeft");
            yield return new WaitForSeconds(1.0f);
            player.SendMessage("Kill");
            boss.SendMessage("SetTriggerAttackRight");
            yield return new WaitForSeconds(1.0f);
            boss.SendMessage("SetTriggerAttackLeft");
        }

        IsDirectionBetween = false;
    }
    //ボスとどめ演出2
    private IEnumerator lastAttackDirection2()
    {
        // The camera sits 8 units to the boss's left and 5 above it, looking at a point 2 above
        // the player.
        transform.position = boss.transform.position + boss.transform.up * 5 + boss.transform.right * -8;
        transform.LookAt(player.transform.position + new Vector3(0, 2, 0));

        player.transform.LookAt(new Vector3(boss.transform.position.x, player.transform.position.y, boss.transform.position.z));
        girl.transform.LookAt(new Vector3(boss.transform.position.x, girl.transform.position.y, boss.transform.position.z));

        directionCamera.SetActive(true);
        GameObject.Find("PlayerCamera").SetActive(false);

        float rate = 0.0f;

        float interval_time = 0.0f;
        int over_count = 0;
        int AllowableCount = 3;
        int BlackSmokeNum = 0;

        Vector3 start_pos = transform.position;
        // rate moves the camera linearly from here toward a point 3 units ahead; for example, rate
        // 0.5 puts it 1.5 units forward.
        Vector3 end_pos = transform.position + transform.forward * 3;

        sprite_b.transform.position = player.transform.position + new Vector3(0, 2.5f, 0);
        sprite_b.transform.forward = (sprite_b.transform.position - transform.position).normalized;
        sprite_b.transform.position = sprite_b.transform.position + sprite_b.transform.forward * -1;
        StartCoroutine("BlinkButton");


        audioSource.clip = audios[1];
        audioSource.loop = true;
        audioSource.volume = 0.2f;
        audioSource.Play();

        // Both messages are matched to methods by exact name and case on their receivers.
        player.SendMessage("Bossfinal");
        girl.SendMessage("BossFinal");

        yield return new WaitUntil(() => Input.GetButtonDown("ButtonB") == true);

        while (true)
        {
            interval_time += Time.deltaTime;

            // rate loses 0.075 per second and Clamp01 keeps it between 0 and 1. A press adds about
            // 0.042, which this decay removes in about 0.56 seconds, so presses must come faster
            // than that to make progress.
            rate -= 0.075f * Time.deltaTime;
            rate = Mathf.Clamp01(rate);


            // This version allows three seconds without a press before forcing failure.
            if (interval_time >= 3.0f)
            {
                over_count = AllowableCount + 1;
            }

            //キャラ光らせ
            girlMesh.material.SetColor("_EmissionColor", new Color(0.19f, 0.29f, 0.9f) * (rate * 20));

            //キャラカメラの位置を補完
            transform.position = Vector3.Lerp(start_pos, end_pos, rate);

            if (Input.GetButtonDown("ButtonB"))
            {
                // Each press adds the same step at any frame rate, as in the first version.
                rate += 2.5f / 60.0f;

                // The slow-press rule is the same as in the first version: the fourth press at a
                // gap of 0.4 seconds or more fails.
                if (interval_time >= 0.4f)
                {
                    over_count++;
                }

                interval_time = 0.0f;

                //黒い煙
                BlackSmokeNum = SummonBlackSmoke(rate, BlackSmokeNum);
            }


            if (rate >= 1.0f || over_count > AllowableCount)
            {
                break;
            }

            yield return null;
        }

        StopCoroutine("BlinkButton");
        sprite_b.SetActive(false);
        audioSource.Stop();

        if (over_count <= AllowableCount)
        {
            audioSource.volume = 0.5f;
            audioSource.PlayOneShot(audios[0]);

            StartCoroutine(GirlShining(rate, true));

            //クリア
            Invoke("Finish", 2.5f);
        }
        else
        {
            StartCoroutine(GirlShining(rate, false));

            boss.SendMessage("RageVoicePlay");

            boss.SendMessage("SetTriggerAttackRight");
            yield return new WaitForSeconds(1.0f);
            boss.SendMessage("SetTriggerAttackLeft");
            yield return new WaitForSeconds(1.0f);
            player.SendMessage("Kill");
            boss.SendMessage("SetTriggerAttackRight");
            yield return new WaitForSeconds(1.0f);
            boss.SendMessage("SetTriggerAttackLeft");
        }

        IsDirectionBetween = false;
    }
    //カスタマイズされた補完カメラ移動
    IEnumerator CameraMove(Vector3 endPos)
    {
        // Moves from the position held when the call starts to endPos over 0.5 seconds; the final
        // rate can exceed 1, which Vector3.Lerp clamps to endPos.
        float time = 0.5f;
        float diff = 0.0f;

        Vector3 start_pos = transform.position;

        while(diff < time)
        {
            diff += Time.deltaTime;
            float rate = diff / time;

            transform.position = Vector3.Lerp(start_pos, endPos, rate);

            yield return null;
        }
    }
    //キャラ光らせ
    IEnumerator GirlShining(float rate,bool frag = false)
    {
        // Neither branch ends, so this coroutine keeps writing the color every frame and never
        // returns on its own.
        if (frag)
        {
            while (true)
            {
                // The brightness factor grows by 4 each frame (0.2 times 20), with no upper bound.
                rate += 0.2f;
                girlMesh.material.SetColor("_EmissionColor", new Color(0.19f, 0.29f, 0.9f) * (rate * 20));
                yield return null;
            }
        }
        else
        {
            while (true)
            {
                girlMesh.material.SetColor("_EmissionColor", new Color(0.19f, 0.29f, 0.9f) * (rate * 20));
                yield return null;
            }
        }

       
    }
    //黒い煙召喚
    private int SummonBlackSmoke(float rate,int BSnum)
    {
        // BSnum counts the stages already spawned. Each call advances at most one stage, when rate
        // passes 0.25, 0.5 or 0.75, and returns the new count for the caller to keep; a jump from
        // 0.2 to 0.6 therefore spawns only stage one.
        switch (BSnum)
        {
            case 0:
                if (rate > 0.25f)
                {
                    Instantiate(playerSmokes[0], player.transform.position, Quaternion.Euler(-90, 0, 0));
                    // In every stage the boss smoke is offset 4.03 up and 0.45 along world Z from
                    // the boss origin.
                    Instantiate(bossSmokes[0], boss.transform.position + new Vector3(0, 4.03f, 0.45f), Quaternion.Euler(-90, 0, 0));

                    return BSnum + 1;
                }
                break;
            case 1:
                if(rate > 0.50f)
                {
                    // The previous stage's copies are found by the name Unity gives instantiated
                    // objects, the prefab name plus (Clone), and removed after 1 second.
                    Destroy(GameObject.Find("DemoSmokePlayer01(Clone)"), 1.0f);
                    Destroy(GameObject.Find("DemoSmokeBoss01(Clone)"), 1.0f);

                    Instantiate(playerSmokes[1], player.transform.position, Quaternion.Euler(-90, 0, 0));
                    Instantiate(bossSmokes[1], boss.transform.position + new Vector3(0, 4.03f, 0.45f), Quaternion.Euler(-90, 0, 0));

                    return BSnum + 1;
                }
                break;
            case 2:
                if (rate > 0.75f)
                {
                    Destroy(GameObject.Find("DemoSmokePlayer02(Clone)"), 1.0f);
                    Destroy(GameObject.Find("DemoSmokeBoss02(Clone)"), 1.0f);

                    Instantiate(playerSmokes[2], player.transform.position, Quaternion.Euler(-90, 0, 0));
                    Instantiate(bossSmokes[2], boss.transform.position + new Vector3(0, 4.03f, 0.45f), Quaternion.Euler(-90, 0, 0));

                    return BSnum + 1;
                }
                break;
            // Once all three stages have spawned, nothing more is added.
            default:
                break;
        }

        return BSnum;
    }
    //ボタン画像点滅
    IEnumerator BlinkButton()
    {
        while (true)
        {
            // Toggling every 0.1 seconds shows the sprite for 0.1 seconds of every 0.2.
            sprite_b.SetActive(!sprite_b.activeSelf);
            yield return new WaitForSeconds(0.1f);
        }

    }
   //クリア
    private void Finish()
    {
        // Runs through Invoke 2.5 seconds after a successful finish.
        boss.SendMessage("CrystalBreak");       
    }
}
