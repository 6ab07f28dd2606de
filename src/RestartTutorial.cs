using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class RestartTutorial : MonoBehaviour
{

    Girl m_Girl;
    [Header("シーン名"), SerializeField]
    string SceneName;

    /// <summary>
    /// Restarts the named scene one second after the girl's SceneTradision flag is set.
    /// </summary>
    void Start()
    {
        m_Girl = FindObjectOfType<Girl>();
    }

    // Update is called once per frame
    void Update()
    {
        // A coroutine starts every frame until the flag is true; that one disables this
        // behaviour, waits 1 s and loads once.
        StartCoroutine(WaitDeath(SceneName));
    }

    void SceneLoadscene(string scenename)
    {
    }

    IEnumerator WaitDeath(string scenename)
    {
        if (m_Girl.SceneTradision)
        {
            enabled = false;
            yield return new WaitForSeconds(1.0f);
            SceneManager.LoadScene(scenename);
        }
    }
}
