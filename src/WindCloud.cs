using UnityEngine;

public class WindCloud : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation equals seconds since start, so the sky turns steadily. The active skybox
        // material needs a _Rotation property.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time);
    }
}
