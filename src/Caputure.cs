using UnityEngine;
using UnityEngine.SceneManagement;

public class Caputure : MonoBehaviour
{
    //スケール成長値の係数
    public Vector3 sizeUpScale;

    //スケールの初期値
    public Vector3 initialScale = new Vector3(0.2f, 0.2f, 1);

    /// <summary>
    /// Growth must be positive on x, or the object is never destroyed.
    /// </summary>
    [SerializeField] private float maxSizex;

    // Start is called before the first frame update
    void Start()
    {
        //スケール初期値の設定
        transform.localScale = initialScale;
    }

    // Update is called once per frame
    void Update()
    {
        //スケール更新
        transform.localScale += sizeUpScale * Time.deltaTime;
        
        // 最大サイズまでいったらターゲットカメラを消す
        if(transform.localScale.x >= maxSizex)
        {
            // Destroys the whole root hierarchy, not only this object.
            Destroy(transform.root.gameObject);
        }
    }
}
