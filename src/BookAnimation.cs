using UnityEngine;
using UnityEngine.UI;

public class BookAnimation : MonoBehaviour
{
    private Animator m_Animator;
    private TitleCamera m_TitleCamera;

    // Start is called before the first frame update
    void Start()
    {
        m_TitleCamera = FindObjectOfType<TitleCamera>();

        m_Animator = GetComponent<Animator>();
        m_Animator.SetBool("book", false);
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is only ever set to true, so the animation stays on once triggered.
        if (m_TitleCamera.isbookanimation)
        {
            m_Animator.SetBool("book", true);
        }
    }
}
