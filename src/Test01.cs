using UnityEngine;

public class Test01 : MonoBehaviour
{
    private float x, z;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        x = Input.GetAxis("Horizontal");
        z = Input.GetAxis("Vertical");
        // Axis values run from -1 to 1, and the step applies per frame rather than per second.
        transform.position += new Vector3(x, 0f, z);
    }
}
