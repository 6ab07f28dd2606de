using System.Collections.Generic;
using UnityEngine;

public class SceneTypeSet : MonoBehaviour
{
    /// <summary>
    /// Parallel arrays: m_Types[i] maps to m_Names[i], so m_Names needs at least as many entries.
    /// </summary>
    [SerializeField]private SceneType[] m_Types;
    [SerializeField]private string[] m_Names;

    private Dictionary<SceneType, string> m_SceneNames = 
        new Dictionary<SceneType, string>();
    // Use this for initialization
    private void Start ()
    {
    }

    // Update is called once per frame
    private void Update ()
    {
    }

    /// <summary>
    /// シーン名をセットする
    /// </summary>
    public void SetSceneName()
    {
        // 各シーンの名前を格納
        for (int i = 0 ;i != m_Types.Length ;i++)
        {
            // NULL entries are skipped. A repeated type keeps the later name.
            if (m_Types[i] == SceneType.NULL) continue;
            m_SceneNames[m_Types[i]] = m_Names[i];
        }
    }

    /// <summary>
    /// シーン名を取得する
    /// </summary>
    /// <param name="type">取得したいシーンのタイプ</param>
    /// <returns>シーン名</returns>
    public string GetSceneName(SceneType type)
    {
        // Throws KeyNotFoundException for a type with no entry.
        return m_SceneNames[type];
    }

}
