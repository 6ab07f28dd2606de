using UnityEngine;

public class LightControl : MonoBehaviour
{

    float nRand;

    // Update is called once per frame
    void Update()
    {
        // 最小値から最大値までの範囲でランダムに強さを決めて、ライトに設定しているだけ
        nRand =  Random.RandomRange(4.0f,5.0f);
        // A new value between 4 and 5 every frame, so the flicker rate follows the frame rate.
        transform.GetComponent<Light>().intensity = nRand;
    }
}
