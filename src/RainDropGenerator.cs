/*
 * Spawns raindrop prefabs under RainDropCanvas while RainManager reports rain, waiting a random
 * interval between spawns and capping how many RainDrop-tagged objects exist.
 */
using UnityEngine;

public class RainDropGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject RainDrop;

    [Header("雨粒の出現間隔（MinからMaxまでのランダム）")]
    [SerializeField]
    private float SpawnTimerMin = 1.0f;
    [SerializeField]
    private float SpawnTimerMax = 10.0f;

    [SerializeField]
    private int MaxCount = 30;

    private float m_SpawnTimer = 0.0f;
    private bool m_IsRainy;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        m_IsRainy = GameObject.Find("RainManager").GetComponent<RainManager>().isRain;

        if (m_IsRainy)
        {
            // The timer starts at zero, so the first rainy frame spawns at once; it counts down
            // only while raining.
            m_SpawnTimer -= Time.deltaTime;
            if (m_SpawnTimer < 0)
            {
                if(GameObject.FindGameObjectsWithTag("RainDrop").Length < MaxCount)
                {
                    Transform parent = GameObject.Find("RainDropCanvas").transform;
                    Instantiate(RainDrop, parent);
                }
                // The timer is re-rolled even when the cap blocked a spawn, so the next attempt
                // waits a full new interval.
                m_SpawnTimer = Random.Range(SpawnTimerMin, SpawnTimerMax);
                
            }
        }
    }
}
