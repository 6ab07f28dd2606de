using UnityEngine;

public class FadeOutAlpha : MonoBehaviour
{
    public float speed;

    Renderer renderer_;

    Color alpha = new Color(0.0f, 0.0f, 0.0f, 0.01f);

    // Start is called before the first frame update
    void Start()
    {
        renderer_ = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The object is destroyed on the first frame alpha falls below zero; at speed 10 this is
        // within 0.1 alpha per second.
        if(renderer_.material.color.a >= 0.0f)
        {
            renderer_.material.color -= alpha * speed * Time.deltaTime;
        }
        else
        {
            // The material instance made by renderer_.material goes with the object.
            Destroy(renderer_.material);
            Destroy(this.gameObject);
        }
    }
}
