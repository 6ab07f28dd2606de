/*
 * Keeps the player inside a circle around this object that shrinks every frame, and the girl too
 * unless she is being dragged. Aura objects shrink in step, and extra particle objects switch on
 * as the auras get smaller.
 */
using UnityEngine;

public class PlayerActiveArea : MonoBehaviour
{
    public float areaRadius = 14;
    public GameObject[] auraParticles;
    public GameObject[] particleSet;
    GameObject player;
    GameObject girl;
    private EnemyManager enemyManager;
    // Start is called before the first frame update

    public float areaReduceSpeed;

    float size;
    int count;
    GameObject circle;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        girl = GameObject.FindGameObjectWithTag("Girl");
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        count = 0;
        size = 500;
    }

    // Update is called once per frame
    void Update()
    {
        AreaReduce();
    }

    void AreaReduce()
    {
        // ClampMagnitude keeps the direction from the centre but limits the distance, so an object
        // outside the radius is moved back onto the edge.
        Vector3 playerLimitedPosition = transform.position + Vector3.ClampMagnitude(player.transform.position - transform.position, areaRadius);
        player.transform.position = playerLimitedPosition;

        if (!enemyManager.DraggingGirl)
        {
            Vector3 girlLimitedPosition = transform.position + Vector3.ClampMagnitude(girl.transform.position - transform.position, areaRadius);
            girl.transform.position = girlLimitedPosition;
        }

        // Lerp toward zero removes a fraction of the radius each frame, so it approaches zero
        // without a fixed end. For example, radius 14 with a factor of 0.01 becomes 13.86.
        areaRadius = Mathf.Lerp(areaRadius, 0, Time.deltaTime * areaReduceSpeed);
        foreach (var aura in auraParticles)
        {
            var auraX = Mathf.Lerp(aura.transform.localScale.x, 0, Time.deltaTime * areaReduceSpeed);
            var auraZ = Mathf.Lerp(aura.transform.localScale.z, 0, Time.deltaTime * areaReduceSpeed);
            aura.transform.localScale = new Vector3(auraX, aura.transform.localScale.y, auraZ);
            // size starts at 500 and drops by 100 per activation, so particleSet entries switch on
            // in order as an aura's x scale falls to 500, then 400, and so on. count stops this at
            // the end of the array.
            if (aura.transform.localScale.x <= size && count < particleSet.Length)
            {
                particleSet[count].SetActive(true);
                count++;
                size -= 100;
            }

        }


    }
}
