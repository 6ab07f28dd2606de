using UnityEngine;

public class NareStartCollider : MonoBehaviour
{
    public bool ISCHACK = false;
    public bool ischack = false;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            // Both flags are set together, and NareStart reads only the lowercase one.
            ISCHACK = true;
            ischack = true;
        }
    }
}
