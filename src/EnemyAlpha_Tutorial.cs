/*
 * Fades an enemy's skinned mesh between invisible and half-visible depending on whether the player
 * has IK active. Update is empty, so alpha changes only when other code calls AlphaUpdate. Unlike
 * EnemyAlpha, the renderer is never switched off, and Visible only holds alpha at 1 with no timed
 * recovery. FadeStart stops any running fade and starts a coroutine that moves the alpha a fixed
 * step per frame. When that coroutine ends it sets fadeCompleted, which AlphaUpdate reads to
 * choose between waiting and reversing at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAlpha_Tutorial : MonoBehaviour
{
    public VisibleState visibleState;
    private SkinnedMeshRenderer renderer_;
    private EnemyManager enemyManager;
    private Color color;
    public IEnumerator fadeCoroutine;
    private bool fadeCompleted;
    private bool fadeHalfVisibleBacking;
    private float visibleChangeTime;
    private float visibleTime;
    private float fadeTime;
    private float startAlpha;
    private float nextAlpha;
    private float currentAlpha;
    private Player player;

    private void Start()
    {
        // Needs a child named "Circle.001" with a SkinnedMeshRenderer and objects tagged
        // EnemyManager and Player. The cached color is the copy that every alpha write goes
        // through.
        renderer_ = transform.Find("Circle.001").GetComponent<SkinnedMeshRenderer>();
        color = renderer_.material.color;
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        // Starts as if a fade had just ended, so the first Invisible frame begins counting.
        fadeCompleted = true;
        fadeHalfVisibleBacking = false;

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    private void Update()
    {
    }
    public void AlphaUpdate()
    {
        switch (visibleState)
        {
            case VisibleState.Invisible:

                // With the player's IK off and no fade running, the enemy waits
                // visibleChangeWaitTime seconds and then fades to halfVisibleAlpha.
                if (!player.ikActive)
                {

                    if (fadeCompleted)
                    {
                        visibleChangeTime += Time.deltaTime;

                        if (visibleChangeTime >= enemyManager.visibleChangeWaitTime)
                        {
                            fadeCompleted = false;
                            FadeStart(VisibleState.Half_Visible, enemyManager.halfVisibleAlpha);
                        }
                    }
                    else
                    {
                        // A fade toward Invisible is still running, so it is reversed straight
                        // away from the current alpha. FadeStart switches the state, so this runs
                        // only once.
                        FadeStart(VisibleState.Half_Visible, enemyManager.halfVisibleAlpha);
                    }
                }
                else
                {
                    visibleChangeTime = 0;
                }

                break;

            case VisibleState.Half_Visible:

                // Nothing in this class sets fadeHalfVisibleBacking to true, so here this branch
                // depends only on player.ikActive.
                if (player.ikActive && !fadeHalfVisibleBacking)
                {

                    if (fadeCompleted)
                    {
                        visibleChangeTime += Time.deltaTime;

                        if (visibleChangeTime >= enemyManager.visibleChangeWaitTime)
                        {
                            fadeCompleted = false;
                            FadeStart(VisibleState.Invisible, 0);
                        }
                    }
                    else
                    {
                        // Reverses an unfinished fade toward half-visible at once instead of
                        // waiting.
                        FadeStart(VisibleState.Invisible, 0);
                    }
                }
                else
                {
                    visibleChangeTime = 0;
                }

                break;

            case VisibleState.Visible:
                // Visible stays fully opaque until other code changes visibleState.
                AlphaChange(1.0f);
                
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Writes through the cached color, because the fade coroutine adds its steps to color.a.
    /// </summary>
    public void AlphaChange(float alpha)
    {
        color.a = alpha;
        renderer_.material.color = color;
    }

    public void VisibleStateChange(VisibleState change)
    {
        visibleState = change;
    }

    public void AlphaVisibleStateChange(float alpha, VisibleState change)
    {
        AlphaChange(alpha);
        VisibleStateChange(change);
    }

    /// <summary>
    /// Only one fade runs at a time, because the stored coroutine is stopped first. The wait timer
    /// is reset, so the next wait starts from zero.
    /// </summary>
    public void FadeStart(VisibleState change, float nextAlpha)
    {
        visibleState = change;
        visibleChangeTime = 0;

        startAlpha = renderer_.material.color.a;
        this.nextAlpha = nextAlpha;

        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        fadeCoroutine = FadeCoroutine(FadeTimeCulculate(startAlpha, nextAlpha));
        StartCoroutine(fadeCoroutine);
    }

    /// <summary>
    /// Same as the two-argument form, but action runs once after the alpha is snapped to the
    /// target.
    /// </summary>
    public void FadeStart(VisibleState change, float nextAlpha, System.Action action)
    {
        visibleState = change;
        visibleChangeTime = 0;

        startAlpha = renderer_.material.color.a;
        this.nextAlpha = nextAlpha;

        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        fadeCoroutine = FadeCoroutine(FadeTimeCulculate(startAlpha, nextAlpha), action);
        StartCoroutine(fadeCoroutine);
    }

    /// <summary>
    /// Changes only the alpha and leaves visibleState unchanged.
    /// </summary>
    public void FadeStart(float nextAlpha)
    {
        visibleChangeTime = 0;

        startAlpha = renderer_.material.color.a;
        this.nextAlpha = nextAlpha;

        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        fadeCoroutine = FadeCoroutine(FadeTimeCulculate(startAlpha, nextAlpha));
        StartCoroutine(fadeCoroutine);
    }

    /// <summary>
    /// Adds one step per frame. Example: from 0.5 to 0 with fadeWaitTime 10 the step is -0.05, so
    /// after about 10 frames the alpha is snapped to exactly 0.
    /// </summary>
    private IEnumerator FadeCoroutine(float increase)
    {
        while (true)
        {
            color.a += increase;
            renderer_.material.color = color;

            // The target counts as reached once the alpha meets or passes it in the step's
            // direction.
            if (increase > 0 && renderer_.material.color.a >= nextAlpha || increase < 0 && renderer_.material.color.a <= nextAlpha)
            {
                color.a = nextAlpha;
                renderer_.material.color = color;
                fadeCompleted = true;
                fadeHalfVisibleBacking = false;
                yield break;
            }

            yield return null;
        }
    }

    private IEnumerator FadeCoroutine(float increase, System.Action action)
    {
        while (true)
        {
            color.a += increase;
            renderer_.material.color = color;

            if (increase > 0 && renderer_.material.color.a >= nextAlpha || increase < 0 && renderer_.material.color.a <= nextAlpha)
            {
                color.a = nextAlpha;
                renderer_.material.color = color;
                fadeCompleted = true;
                fadeHalfVisibleBacking = false;
                action();
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Gives the per-frame step, so a fade lasts about fadeWaitTime frames however far the alpha
    /// moves. The sign sets the direction.
    /// </summary>
    private float FadeTimeCulculate(float currentAlpha, float nextAlpha)
    {
        return (nextAlpha - currentAlpha) / enemyManager.fadeWaitTime;
    }

    public float VisibleTime_
    {
        get { return visibleTime; }
        set { visibleTime = value; }
    }
}
