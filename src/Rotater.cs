using UnityEngine;

public class Rotater : MonoBehaviour
{
    [SerializeField] private float rx;
    [SerializeField] private float ry;
    [SerializeField] private float rz;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // rx, ry and rz are degrees per second, applied in local space.
        transform.Rotate(new Vector3(rx,ry,rz) * Time.deltaTime);
    }
}
