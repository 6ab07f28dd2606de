/*
 * Waits for the confirm press on the title screen, plays its sound once, and hands off to the
 * other title objects through pushCheck and the button's DESTROY state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PushSound : MonoBehaviour
{
    private bool endtime;
    public bool pushCheck;

    private AudioSource m_AudioSource;
    public AudioClip sound01;

    private PressStartButton m_PressStartButton;

    // Start is called before the first frame update
    void Start()
    {
        m_AudioSource = this.GetComponent<AudioSource>();
        m_PressStartButton = FindObjectOfType<PressStartButton>();
        endtime = false;
    }

    // Update is called once per frame
    void Update()
    {
        Push();
    }

    void Push()
    {
        // && binds tighter than ||, so the gamepad button and the A key each require fadeInEnd.
        if (Input.GetButtonDown("ButtonB") && m_PressStartButton.fadeInEnd == true
            || Input.GetKeyDown(KeyCode.A) && m_PressStartButton.fadeInEnd == true)
        {
            // endtime makes the press act only once, even if pressed again during the two seconds
            // before destruction.
            if (endtime == false)
            {
                //決定
                endtime = true;
                pushCheck = true;
                m_PressStartButton.m_ButtonState = ButtonState.DESTROY;
                m_AudioSource.PlayOneShot(sound01);
                Destroy(this.gameObject , 2f);
            }
        }
    }
}
