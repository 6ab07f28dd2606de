using UnityEngine;

/// <summary>
/// Nothing happens in either callback.
/// </summary>
public class Player_Stage3 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
