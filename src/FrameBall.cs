/*
 * Fireball from the boss's floor strike: pushed once along its facing at spawn, it is destroyed
 * after m_DestroyTime seconds, on touching the player or girl, or once the boss enters
 * Knockdown_1, leaving a DeadEffect.
 */
using UnityEngine;

public class FrameBall : MonoBehaviour {

    [SerializeField, Header("消滅するまでの時間（秒）")]
    private float m_DestroyTime = 10.0f;

    [SerializeField, Header("球のスピード")]
    private float m_Speed = 1.0f;

    [SerializeField]
    private GameObject DeadEffect;

    private Rigidbody rb;
    private Boss Boss;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        // Applied only here, so no further force is added; launch speed scales with m_Speed.
        rb.AddForce(this.transform.forward * 100.0f * m_Speed);
        Boss = GameObject.Find("Boss").GetComponent<Boss>();
    }

    // Update is called once per frame
    void Update () {
        m_DestroyTime -= Time.deltaTime;

        if(Boss.CurrentState == BossState.Knockdown_1 || m_DestroyTime <= 0.0f)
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
        Instantiate(DeadEffect, transform.position, Quaternion.identity);
    }
}
