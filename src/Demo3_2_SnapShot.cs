using UnityEngine;
using UnityEngine.Audio;

public class Demo3_2_SnapShot : MonoBehaviour
{
    public bool change;
    /// <summary>
    /// Applied instantly at start; second is blended in once.
    /// </summary>
    public AudioMixerSnapshot first;
    public AudioMixerSnapshot second;

    private bool check;
    // Start is called before the first frame update
    void Start()
    {
        first.TransitionTo(0);
        check = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The check flag makes the 4.92 s transition start only once, even if change stays true.
        if(change && !check)
        {
            check = true;
            second.TransitionTo(4.92f);
        }
    }
}
