using UnityEngine;

public class TutorialCollider : MonoBehaviour
{
    [Header("弾が当たったらナレーションを開始")]
    public bool isHit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Only WaterBullet-tagged colliders set the flag, and nothing here clears it, so it stays set
    /// once hit.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "WaterBullet"){
            isHit = true;
        }
    }
}
