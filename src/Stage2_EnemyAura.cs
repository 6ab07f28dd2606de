using UnityEngine;

/// <summary>
/// Caches the ParticleSystem but does nothing with it.
/// </summary>
public class Stage2_EnemyAura : MonoBehaviour
{
    private ParticleSystem particle;
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
