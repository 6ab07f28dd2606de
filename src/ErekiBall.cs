/*
 * Homing ball dropped by the boss in phase two: it turns toward the girl while above the ground
 * height found at spawn, then flies straight on. It is destroyed on touching the player or girl,
 * on falling 5 units below that height, or once the boss enters Knockdown_2.
 */
using UnityEngine;

public class ErekiBall : MonoBehaviour {

    [SerializeField, Header("球のスピード")]
    private float m_Speed = 1.0f;

    [SerializeField]
    private GameObject DeadEffect;

    private float GroundPosY;
    private Boss Boss;
    GameObject Girl;

    bool m_Once = true;

	// Use this for initialization
	void Start () {
        Boss = GameObject.Find("Boss").GetComponent<Boss>();
        Girl = GameObject.FindGameObjectWithTag("Girl");
        transform.LookAt(Girl.transform);

        // Takes the hit point of a Ground-tagged collider below the spawn point; with none,
        // GroundPosY stays 0.
        var raycastHits = Physics.RaycastAll(transform.position, -Vector3.up);
        
        foreach(var hit in raycastHits)
        {
            if(hit.collider.CompareTag("Ground"))
            {
                GroundPosY = hit.point.y;
            }
        }
	}

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y > GroundPosY)
        {
            Vector3 dir = Girl.transform.position - transform.position;
            Quaternion q = Quaternion.LookRotation(dir);
            // Covers 3% of the remaining angle per frame.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, q, 0.03f);
        }
        else if (m_Once)
        {
            m_Once = false;
            GetComponent<AudioSource>().Stop();
        }
        transform.position += this.transform.forward * m_Speed * Time.deltaTime;

        if (Boss.CurrentState == BossState.Knockdown_2 || transform.position.y < GroundPosY -5.0f)
        {
            Dead();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Girl"))
        {
            other.gameObject.SendMessage("CollideReact");
            Dead();
        }
    }

    void Dead()
    {
        Destroy(this.gameObject);
        // Destroy takes effect at frame end, so transform is still valid here.
        Instantiate(DeadEffect, transform.position, Quaternion.identity);
    }
}
