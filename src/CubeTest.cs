using UnityEngine;

public class CubeTest : MonoBehaviour
{
    int count;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts frames since start and prints each one.
        count += 1;
        print(count);
    }
}
