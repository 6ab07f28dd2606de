/*
 * Slides two screen-mask bars in or out to follow TutorialManager.SCREENSWICTH. Update starts In
 * or Out whenever no move is running, and IsMoving blocks a second coroutine until the current one
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenMaskTutorial : MonoBehaviour
{
    RectTransform ScreenMask_top;
    RectTransform ScreenMask_bottom;
    Coroutine m_Coroutine;
    TutorialManager m_TutorialManager;
    public bool IsMoving { get; private set; }          //アニメ中一切触れない用

    /// <summary>
    /// Each step moves the top bar by this offset and the bottom bar by the same amount the other
    /// way.
    /// </summary>
    Vector2 m_velocity = new Vector2(0, 2.5f);        //上下どれくらい動くか

    void Start()
    {
        ScreenMask_top = GameObject.Find("ScreenMask_top").GetComponent<RectTransform>();
        ScreenMask_bottom = GameObject.Find("ScreenMask_bottom").GetComponent<RectTransform>();
        IsMoving = false;
        m_TutorialManager = FindObjectOfType<TutorialManager>();
    }

    /// <summary>
    /// A move starts only when none is running, so one coroutine steps the bars at a time.
    /// </summary>
    void Update()
    {
        if (m_TutorialManager.SCREENSWICTH && !IsMoving)
        {
            StartCoroutine(In());
        }
        else if(!m_TutorialManager.SCREENSWICTH && !IsMoving)
        {
            StartCoroutine(Out());
        }
    }

    IEnumerator In()
    {
        IsMoving = true;
        // Runs until the top bar's y is 201 or lower; from 251 that takes 20 steps of 2.5, waiting
        // about one frame per step.
        while (ScreenMask_top.anchoredPosition.y > 201)        // 所定の位置まで動かし続ける
        {
            ScreenMask_top.anchoredPosition -= m_velocity;
            ScreenMask_bottom.anchoredPosition += m_velocity;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        IsMoving = false;
    }

    IEnumerator Out()
    {
        IsMoving = true;
        // Mirrors In until the top bar reaches 251; when it is already there the loop is skipped
        // and Update starts another on the next frame.
        while (ScreenMask_top.anchoredPosition.y < 251)        // 所定の位置まで動かし続ける
        {
            ScreenMask_top.anchoredPosition += m_velocity;
            ScreenMask_bottom.anchoredPosition -= m_velocity;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        IsMoving = false;
    }
}
