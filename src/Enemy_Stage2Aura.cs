using UnityEngine;

public class Enemy_Stage2Aura : MonoBehaviour
{
    public GameObject gateCore;
    bool deadCheck;
    Enemy enemy;

    // Start is called before the first frame update
    void Start()
    {
        deadCheck = false;
        enemy = GetComponent<Enemy>();
    }

    // Update is called once per frame
    void Update()
    {
        // Dragged spawns dying leave the gate aura running.
        if (enemy.GetIsDead && !enemy.GetDraggedSpawn && !deadCheck)
        {
            // Set first so the aura stops only once per death.
            deadCheck = true;
            gateCore.GetComponent<ParticleSystem>().Stop();
        }
    }
}
