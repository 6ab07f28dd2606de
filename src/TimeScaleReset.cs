using UnityEngine;

public class TimeScaleReset : MonoBehaviour
{
    void Awake()
    {
        // Set in Awake so that a scale left at zero by a pause in an earlier scene is undone
        // before other scripts run Start.
        Time.timeScale = 1.0f;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
