/*
 * Hides the narration object at Start, then runs a timer at a tenth of game time. Its NareTime and
 * norainTime checks have empty bodies, so after Start only delta_time and the debug mirror change.
 */
using UnityEngine;

public class TutorialDemoManager : MonoBehaviour
{
    float delta_time;

    [Header("いつナレーションをかけるか")]
    [SerializeField]
    private float NareTime;

    [Header("いつ雨を止ませるか")]
    [SerializeField]
    private float norainTime;

    [SerializeField]
    private float debug;

    [SerializeField]
    GameObject m_Naresion;

    [Space(10f)]
    [SerializeField]
    GameObject rain01;

    [SerializeField]
    GameObject rain02;

    GameObject rainbgm;

    void Start()
    {
        rainbgm = GameObject.Find("rain");

        // Since the NareTime branch below does nothing, the narration object stays hidden as far
        // as this class is concerned.
        m_Naresion.SetActive(false);

    }

    void Update()
    {
        // Example: with norainTime 3, the threshold is reached after about 30 seconds.
        delta_time += 0.1f * Time.deltaTime;
        debug = delta_time;

        if (delta_time >= NareTime)
        {
        }

        if (delta_time >= norainTime)
        {
        }
    }
}
