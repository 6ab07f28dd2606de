using UnityEngine;

/// <summary>
/// Turns on both rain objects and rain sound once the scaled clock passes raintime.
/// </summary>
public class Opening2_2Manager : MonoBehaviour
{
    //減算用　＝ 加算
    float delta_time = 0.0f;

    [Header("雨を降らせる時間")]
    [SerializeField] float raintime;

    [Header("デバッグ用")]
    [SerializeField] float debugtime;

    [SerializeField] GameObject m_rain01;

    [SerializeField] GameObject m_rain02;

    [SerializeField] GameObject m_rainbgm;

    // Start is called before the first frame update
    void Start()
    {
        m_rain01.SetActive(false);

        m_rain02.SetActive(false);

        m_rainbgm.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by 0.1, so a raintime of 1 means about 10 seconds.
        delta_time += 0.1f * Time.deltaTime;

        // Mirrors the clock into the inspector only.
        debugtime = delta_time;

        // Once past raintime, SetActive(true) is repeated every frame.
        if (delta_time >= raintime)
        {
            m_rain01.SetActive(true);

            m_rain02.SetActive(true);

            m_rainbgm.SetActive(true);
        }
    }


}
