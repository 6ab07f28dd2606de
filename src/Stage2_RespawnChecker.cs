using UnityEngine;

/// <summary>
/// Keeps the death flags across scene loads; only the first instance is kept.
/// </summary>
public class Stage2_RespawnChecker : MonoBehaviour
{
    public bool[] isDead;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Any later copy hides and destroys itself, so enemy deaths recorded by the first instance are kept.
        if (FindObjectsOfType<Stage2_RespawnChecker>().Length > 1)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
