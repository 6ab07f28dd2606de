using UnityEngine;
using UnityEngine.UI;

public class EnemyEye : MonoBehaviour
{
    public GameObject LeftEye;
    public GameObject RightEye;

    Renderer rend;

    Color color;
    // Start is called before the first frame update
    void Start()
    {
        //メッシュレンダラー取得
        rend = LeftEye.GetComponent<Renderer>(); 

        //色：マテリアルの色
        color = rend.material.color;

    }

    // Update is called once per frame
    void Update()
    {
        //発光
        color = new Color(1, 1, 1, 3);
        // Sets an emission color of white every frame on the left eye's material only; RightEye is
        // not used.
        rend.material.EnableKeyword("_EMISSION");
        rend.material.SetColor("_EmissionColor", color);

    }
}
