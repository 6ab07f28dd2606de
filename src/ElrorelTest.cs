using UnityEngine;

/// <summary>
/// Test object that moves up 0.1 units every frame, so its speed depends on frame rate.
/// </summary>
public class ElrorelTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, 0.1f, 0);
    }
}
