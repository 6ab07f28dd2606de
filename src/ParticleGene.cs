using UnityEngine;
using UnityEngine.UI;

public class ParticleGene : MonoBehaviour
{
    public GameObject particlePlefab;

    GameObject particle;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
            // Each press spawns a new instance that is never tracked; particle keeps only the
            // latest one.
            if (Input.GetKeyDown(KeyCode.F))
            {
                particle = Instantiate(particlePlefab);
                particle.transform.position = gameObject.transform.position;
                particle.transform.rotation = gameObject.transform.rotation;
            }
        

    }
}
