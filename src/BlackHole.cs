/*
 * Fades every Renderer found under this object in or out each frame, according to the public type
 * field: Start collects the renderers once, and BlackHoleState applies the current phase. Only the
 * alpha channel moves, because the step colour has zero RGB.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlackHole : MonoBehaviour
{
    public enum Type
    {
        FadeIn,
        Stay,
        FadeOut,
        Dead
    };

    public float speed;

    float alphaOrigin;

    Color alpha = new Color(0.0f, 0.0f, 0.0f, 0.01f);

    public Type type;

    //レンダラー格納
    List<Renderer> rendererList = new List<Renderer>();

    // Start is called before the first frame update
    void Start()
    {
        //子オブジェクトからレンダラーの取得
        Transform[] children = GetComponentsInChildren<Transform>();

        // GetComponentsInChildren includes this object's own Transform, so a renderer on the root
        // is faded too. Renderers added to children after Start are not picked up.
        foreach (Transform child in children)
        {
            if (null != child.GetComponent<Renderer>())
            {
                rendererList.Add(child.GetComponent<Renderer>());
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        BlackHoleState();
    }

    void BlackHoleState()
    {
        switch (type)
        {
            case Type.FadeIn:
                foreach (Renderer renderer_ in rendererList)
                {
                    if (null != renderer_.GetComponent<Renderer>())
                    {
                        if (renderer_.material.color.a <= 0.12f)
                        {
                            // Alpha rises by 0.01 × speed per second and stops once it passes
                            // 0.12. With speed 2 at 50 fps each frame adds 0.0004, so a material
                            // starting at 0 stops at roughly 0.1204. Reading material gives each
                            // renderer its own material instance.
                            renderer_.material.color += alpha * speed * Time.deltaTime;
                        }
                    }
                }
                break;
            case Type.Stay:
                break;
            //消す
            case Type.FadeOut:
                foreach (Renderer renderer_ in rendererList)
                {
                    if (null != renderer_.GetComponent<Renderer>())
                    {
                        if (renderer_.material.color.a >= 0.0f)
                        {
                            renderer_.material.color -= alpha * speed * Time.deltaTime;
                        }
                    }
                }
                break;
            //消す
            case Type.Dead:
                foreach (Renderer renderer_ in rendererList)
                {
                    if (null != renderer_.GetComponent<Renderer>())
                    {
                        if (renderer_.material.color.a >= 0.0f)
                        {
                            renderer_.material.color -= alpha * speed * Time.deltaTime;
                        }
                        else
                        {
                            // The object is destroyed as soon as any one renderer's alpha has
                            // dropped below zero, even if others are still visible.
                            Destroy(this.gameObject);
                        }
                    }
                }
                break;
        }
    }
}
