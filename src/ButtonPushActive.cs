using UnityEngine;

/// <summary>
/// Shows m_GirlObject only while a drag is in progress, meaning DraggingGirl is set and DragEnd is
/// not. SetActive is called every frame.
/// </summary>
public class ButtonPushActive : MonoBehaviour
{
    // ****************リファレンス*****************
    private EnemyManager m_EnemyManager;

    public GameObject m_GirlObject;    // アクティブにするオブジェクト

    // ****************初期化関数*****************
    // Start is called before the first frame update
    void Start()
    {
        m_EnemyManager = FindObjectOfType<EnemyManager>();
    }
    // ****************更新処理*****************
    void Update()
    {
        // 移動中なら
        if (m_EnemyManager.DraggingGirl && !m_EnemyManager.DragEnd)
        {
            m_GirlObject.SetActive(true);
        }
        else
        {
            m_GirlObject.SetActive(false);
        }
    }
}
