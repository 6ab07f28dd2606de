/*
 * Destroys the whole GameObject of any Stage2_RespawnChecker and of any Stage3_Nar found when this
 * object awakes.
 */
using UnityEngine;

public class DestroyStageObj : MonoBehaviour
{
    private void Awake()
    {
        if (FindObjectOfType<Stage2_RespawnChecker>()) //もしステージ2流れてきてるなら
        {
            Destroy(FindObjectOfType<Stage2_RespawnChecker>().gameObject);
        }
        if (FindObjectOfType<Stage3_Nar>()) //もしステージ3流れてきてるなら
        {
            Destroy(FindObjectOfType<Stage3_Nar>().gameObject);
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
