/*
 * Slides a top and a bottom letterbox bar, found by name in Start, toward or away from each other
 * by 2.5 units per frame. MaskIn and MaskOut each stop any movement in progress before starting
 * their own, and IsMoving is true while one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenMask : MonoBehaviour
{
    public bool IsMoving { get;private set; }

    private Coroutine m_Coroutine;


    // Start is called before the first frame update
    void Start()
    {
        ScreenMask_top = GameObject.Find("ScreenMask_top").GetComponent<RectTransform>();
        ScreenMask_bottom = GameObject.Find("ScreenMask_bottom").GetComponent<RectTransform>();

        IsMoving = false;
    }

    private RectTransform ScreenMask_top;
    private RectTransform ScreenMask_bottom;

    Vector2 m_velocity = new Vector2(0, 2.5f);
    public void MaskIn()
    {
        if (m_Coroutine != null)
        {
            // A stopped movement leaves IsMoving as it was, but the new coroutine sets it true
            // again right away.
            StopCoroutine(m_Coroutine);
        }

        m_Coroutine = StartCoroutine(In());
    }

    public void MaskOut()
    {
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
        }

        m_Coroutine = StartCoroutine(Out());
    }


    private IEnumerator In()
    {
        IsMoving = true;
        // The top bar stops at anchored y 201 or below; starting from 251, that takes 20 frames
        // (50 divided by 2.5) at any frame rate's pace per frame.
        while (ScreenMask_top.anchoredPosition.y > 201)
        {
            ScreenMask_top.anchoredPosition -= m_velocity;
            ScreenMask_bottom.anchoredPosition += m_velocity;
            yield return null;
        }

        IsMoving = false;
    }
    private IEnumerator Out()
    {
        IsMoving = true;
        // Moves back until y reaches at least 251, the mirror of In.
        while (ScreenMask_top.anchoredPosition.y < 251)
        {
            ScreenMask_top.anchoredPosition += m_velocity;
            ScreenMask_bottom.anchoredPosition -= m_velocity;
            yield return null;
        }
        IsMoving = false;
    }
}
