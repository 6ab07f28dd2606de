/*
 * Whenever TutorialFade raises posChange, moves this object to one unit along −x from the girl,
 * clearing the flag first so each request moves it once.
 */
using UnityEngine;

public class PlayerPosChange : MonoBehaviour {

    [SerializeField] private GameObject m_Girl;
    private Vector3 m_GirlPos;
    private TutorialFade m_TutorialFade;

    private void Start()
    {
        m_TutorialFade = FindObjectOfType<TutorialFade>();
        m_Girl = GameObject.Find("Girl");
    }
    void Update()
    {
        m_GirlPos = m_Girl.transform.position;

        //プレイヤーの位置をリセットするプログラム
        if (m_TutorialFade.posChange == true)
        {
            m_TutorialFade.posChange = false;
            //女の子の座標からx軸の値を-1する
            transform.position = new Vector3(m_GirlPos.x - 1, m_GirlPos.y, m_GirlPos.z);
        }
    }
}
