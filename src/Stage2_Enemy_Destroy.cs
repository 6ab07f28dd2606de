/*
 * Keeps a record of which enemies have died across scene loads, using the isDead array on the
 * Stage2_RespawnChecker that persists between scenes. At Start it kills the enemies already
 * recorded as dead, and each frame it records any new deaths.
 */
using UnityEngine;

public class Stage2_Enemy_Destroy : MonoBehaviour
{
    [SerializeField]
    private GameObject[] enemies;
    [SerializeField]
    private bool[] isDead;
    private Stage2_RespawnChecker checker;

    private void Start()
    {
        checker = FindObjectOfType<Stage2_RespawnChecker>();
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // This shares the checker's array rather than copying it. Index i must refer to the same
        // enemy on every load, and the array must be at least as long as enemies.
        isDead = checker.isDead;

        for (int i = 0; i < enemies.Length; ++i)
        {
            if (isDead[i])
            {
                enemies[i].GetComponent<Enemy>().Die(FindObjectOfType<EnemyManager>().respownWaitTime, false, false);
            }
        }
    }

    private void Update()
    {

        for (int i = 0; i < enemies.Length; ++i)
        {
            if (enemies[i].GetComponent<Enemy>().GetIsDead&&!enemies[i].GetComponent<Enemy>().GetDraggedSpawn)
            {
                // This loop only sets flags to true, so a recorded death stays recorded.
                checker.isDead[i] = true;
            }
        }
    }
}
