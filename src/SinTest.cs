/*
 * Blinks a serialized Image red by driving its alpha with a sine wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinTest : MonoBehaviour
{
    [SerializeField]
    Image image;

    float time;
    float alfa;
    float red,green,blue;

    [SerializeField]
    float speed = 1f;

    private void Update()
    {
        //点滅スクリプト
        image.color = new Color(red, green, blue, alfa);
        // The color was applied above, so each frame shows the previous frame's values; the first
        // frame is all zero.
        red = 1;
        green = 0;
        blue = 0;

        //allfaを制御するタイマーをsin関数へ送る
        time += Time.deltaTime * 5 * speed;
        //sin関数で0〜1
        alfa = Mathf.Sin(time) * 0.5f + 0.5f;


    }
}
