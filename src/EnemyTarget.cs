using UnityEngine;

public class EnemyTarget : MonoBehaviour
{
    
    GameObject enemyTarget;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected void OnTriggerEnter(Collider other)
    {
        // Only enemies with the Enemy or EnemyTutorial tag are kept, and a later one replaces an
        // earlier one.
        if(other.gameObject.tag=="Enemy"|| other.gameObject.tag=="EnemyTutorial")
        enemyTarget = other.gameObject;
    }

    protected void OnTriggerExit(Collider other)
    {
        // Only the tracked enemy leaving the trigger clears the target.
        if (other.gameObject == enemyTarget)
            enemyTarget = null;
    }

    public GameObject EnemyJudement()
    {
        return enemyTarget;
    }
}
