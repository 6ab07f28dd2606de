using System.Collections.Generic;
using UnityEngine;

public class Destination : MonoBehaviour
{
    /// <summary>
    /// Each entry is an action string, such as Wait#2 or Turn#90.
    /// </summary>
    [Header("Wait#value : value秒待機")]
    [Header("Turn#value : Y軸でvalue度回転")]
    [Header("Look : 次の目的地方向へ向く")]
    [Header("IDLEアニメーションは辺りを見渡す際に視界が動きます")]
    public List<string> actionList = new List<string>();


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
