/*
 * Runs a timer at a tenth of game time. Once it reaches NareTime, it activates the narration
 * object and hides rain01. Once it reaches norainTime, it hides rain02. Start hides the narration
 * object first.
 */
using UnityEngine;

public class OP2_3Manager : MonoBehaviour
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

        m_Naresion.SetActive(false);
      
    }

    void Update()
    {
        // Example: with NareTime 2, narration starts after about 20 seconds.
        delta_time += 0.1f * Time.deltaTime;
        debug = delta_time;

        if(delta_time >= NareTime)
        {
            // These SetActive calls repeat on every frame after the threshold. Anything else that
            // reactivates these objects is undone on the next frame.
            m_Naresion.SetActive(true);
            rain01.SetActive(false);
        }

        if(delta_time >= norainTime)
        {
            rain02.SetActive(false);
        }
    }
}
