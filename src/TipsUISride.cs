/*
 * Slides the object named Tips in from the left after a delay, switches on the SE object as it
 * enters, and later slides it back out. Update starts both wait coroutines anew on every frame, so
 * once a wait has passed its slide step runs once per frame, moving by a fixed amount on each
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsUISride : MonoBehaviour
{

    private Image image_;
    private RectTransform m_RectTransform;
    private GameObject sound01;
    Vector2 inVector2 = new Vector2(10, 0);
    Vector2 outVector2 = new Vector2(-20, 0);

    [SerializeField, Header("スライドするスピード"), Space(10)]
    private float fadeSpeed = 0f;
    private float delta_time;

    [SerializeField, Header("入る時間"), Space(10)]
    private float intime_ = 0f;

    [SerializeField, Header("入ってから0.7秒が基本(intime_ + 0.7秒)"), Space(10)]
    private float outtime_ = 0f;
    [SerializeField, Header("設定された距離＋移動距離"), Space(10)]
    private float moveup = 0;

    [SerializeField, Header("設定された距離＋移動距離"), Space(10)]
    private float movedown = 0f;

    [SerializeField]
    float debug;
    bool isIn;
    bool isOut;
    bool positionchack;
    bool positionchack2;
    void Start()
    {
        sound01 = GameObject.Find("SE");
        image_ = GetComponent<Image>();
        m_RectTransform = GameObject.Find("Tips").GetComponent<RectTransform>();
        sound01.SetActive(false);
    }

    void Update()
    {
        // delta_time grows by 0.1 per second, so intime_ is in tenths of a second: 0.3 means 3 s.
        delta_time += 0.1f * Time.deltaTime;
        debug = delta_time;
        // A new coroutine starts on every frame, so about one coroutine per frame is waiting at
        // any time, and SrideIn runs on every frame from 1 s onward.
        StartCoroutine("WaitSrideIn");

        if (isIn)
        {
            StartCoroutine("WaitSrideOut");

        }
    }

    void SrideIn()
    {
        if (delta_time >= intime_)
        {
            sound01.SetActive(true);

            if (!isIn)
            {
                if (!positionchack)
                {
                    // Steps count frames, not time: 10 units each, about 600 per second at 60 fps,
                    // until x reaches -160 plus moveup.
                    m_RectTransform.anchoredPosition += inVector2;
                }

                if (m_RectTransform.anchoredPosition.x >= -160 + moveup)
                {
                    positionchack = true;
                    isIn = true;
                }
            }
        }
    }

    void SrideOut()
    {

        if (isIn)
        {
            if (!positionchack2)
            {

                m_RectTransform.anchoredPosition += outVector2;

            }

            // Moves 20 units left on each call until x reaches -800 plus movedown. SrideOut first
            // runs 5 s after isIn becomes true.
            if (m_RectTransform.anchoredPosition.x <= -800 + movedown)
            {
                positionchack2 = true;
            }
        }
    }

    IEnumerator WaitSrideIn()
    {
        yield return new WaitForSeconds(1f);
        SrideIn();
    }

    IEnumerator WaitSrideOut()
    {
        yield return new WaitForSeconds(5f);
        SrideOut();
    }
}
