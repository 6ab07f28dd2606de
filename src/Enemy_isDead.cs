/*
 * Persists its object across scene loads, and any copy that wakes when more than three exist,
 * itself included, destroys itself.
 */
using UnityEngine;

public class Enemy_isDead : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (FindObjectsOfType<Enemy_isDead>().Length > 3)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
