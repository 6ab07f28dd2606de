using UnityEngine;

/// <summary>
/// Lowers the music volume once the title camera raises isbookfadeout.
/// </summary>
public class TitleFadeBgm : MonoBehaviour
{
    [Header("Fadeする速さ")]
    [SerializeField]
    private float fadespeed;

    private AudioSource m_AudioSource;
    private TitleCamera m_TitleCamera;

    // Start is called before the first frame update
    void Start()
    {
        this.m_AudioSource = this.GetComponent<AudioSource>();
        this.m_TitleCamera = FindObjectOfType<TitleCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.m_TitleCamera.isbookfadeout == true)
        {
            // fadespeed is volume per second. At 0.5, full volume empties in 2 seconds.
            this.m_AudioSource.volume -= this.fadespeed * Time.deltaTime;
        }
    }
}
