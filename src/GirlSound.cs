using UnityEngine;

public class GirlSound : MonoBehaviour
{
    [Header("サウンド関係")]
    public AudioClip[] sounds;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
