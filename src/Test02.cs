using UnityEngine;

public class Test02 : MonoBehaviour
{

    private ParticleSystem particle;


    // Start is called before the first frame update
    void Start()
    {
        this.particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Scale is reset to 1 every frame, overriding any other change to it.
        this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
