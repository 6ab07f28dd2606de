/*
 * Fades an enemy's skinned mesh between invisible, half-visible and fully visible, depending on
 * whether the player has IK active. Update is empty, so other code drives it by calling
 * AlphaUpdate. Each state either counts time with Time.deltaTime or calls FadeStart, which stops
 * any running fade and starts a coroutine that moves the alpha a fixed step per frame. When that
 * coroutine ends it sets fadeCompleted and clears fadeHalfVisibleBacking, and AlphaUpdate reads
 * both flags to choose between waiting and reversing a fade at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAlpha : MonoBehaviour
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
        // EnemyManager and Player. The cached color is the working copy that every alpha write
        // goes through.
        renderer_ = transform.Find("Circle.001").GetComponent<SkinnedMeshRenderer>();
        color = renderer_.material.color;
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        // Starts as if a fade had just ended, so the first Invisible frame begins counting the
        // wait.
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

                // While the player's IK is off the mesh is shown. If no fade is running, the enemy
                // waits visibleChangeWaitTime seconds before fading to halfVisibleAlpha.
                if (!player.ikActive)
                {
                    renderer_.enabled = true;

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
                        // away from the current alpha. FadeStart switches the state to
                        // Half_Visible, so this runs only once.
                        FadeStart(VisibleState.Half_Visible, enemyManager.halfVisibleAlpha);
                    }
                }
                else
                {
                    if (fadeCompleted)
                    {
                        // The renderer is hidden only after the fade has finished, so a fade
                        // toward zero stays drawn until its last frame.
                        renderer_.enabled = false;
                    }

                    visibleChangeTime = 0;
                }

                break;

            case VisibleState.Half_Visible:

                // While a recovery fade from Visible is running, fadeHalfVisibleBacking stops the
                // player's IK from sending the enemy back to invisible.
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
                        FadeStart(VisibleState.Invisible, 0);
                    }
                }
                else
                {
                    visibleChangeTime = 0;
                }

                break;

            case VisibleState.Visible:
                // Alpha is held at 1 each frame. Once VisibleTime_ reaches recoverTime, the enemy
                // fades back to half-visible, and the state change stops this case from repeating.
                VisibleTime_ += Time.deltaTime;
                AlphaChange(1.0f);

                if (VisibleTime_ >= enemyManager.recoverTime)
                {
                    fadeHalfVisibleBacking = true;
                    FadeStart(VisibleState.Half_Visible, enemyManager.halfVisibleAlpha);
                }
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
    /// Only one fade runs at a time, because the stored coroutine is stopped before the new one
    /// starts. The wait timer is reset, so the next wait starts from zero.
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
    /// Same as the two-argument form, but action runs once after the alpha has been snapped to the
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
    /// after about 10 frames the alpha is snapped to exactly 0, which drops any float overshoot.
    /// </summary>
    private IEnumerator FadeCoroutine(float increase)
    {
        while (true)
        {
            color.a += increase;
            renderer_.material.color = color;

            // The target counts as reached once the alpha meets or passes it in the direction of
            // the step.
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

    private IEnumerator FadeCoroutine(float increase,System.Action action)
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
    /// Gives the per-frame alpha step, so a fade lasts about fadeWaitTime frames however far the
    /// alpha has to move. The sign of the result sets the direction.
    /// </summary>
    private float FadeTimeCulculate(float currentAlpha, float nextAlpha)
    {
        return (nextAlpha-currentAlpha)/enemyManager.fadeWaitTime;
    }

    public float VisibleTime_
    {
        get { return visibleTime; }
        set { visibleTime = value; }
    }
}
