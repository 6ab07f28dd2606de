/*
 * Expanding shockwave: Generate raises its Y scale by 0.005 per frame until it passes 1, while
 * Update widens X and Z by m_Speed × 0.68 per second. After m_DestroyTime seconds Dead stops the
 * growth and shrinks it until X scale reaches 0, then destroys it.
 */
using System.Collections;
using UnityEngine;

public class ShockWave : MonoBehaviour {

    [SerializeField, Header("消滅するまでの時間（秒）")]
    private float m_DestroyTime = 10.0f;

    [SerializeField]
    private float m_Speed = 1.0f;

    private Rigidbody rb;

    bool isGrowUp = true;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.AddForce(this.transform.forward * 100.0f * m_Speed);
        StartCoroutine("Generate");
    }

    // Update is called once per frame
    void Update()
    {
        if (isGrowUp)
        {
            // みるみる成長
            this.transform.localScale += new Vector3(m_Speed * 0.68f, 0.0f, m_Speed * 0.68f) * Time.deltaTime;

            // 一定時間たったら消滅処理
            m_DestroyTime -= Time.deltaTime;
            if (m_DestroyTime <= 0.0f)
            {
                // StartCoroutine runs Dead to its first yield at once, clearing isGrowUp, so this
                // starts only once.
                StartCoroutine("Dead");
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Girl"))
        {
            other.gameObject.SendMessage("CollideReact");

        }
    }

    IEnumerator Generate()
    {
        while (this.transform.localScale.y <= 1.0f)
        {
            // ジワジワ出現
            this.transform.localScale += new Vector3(0.0f, 0.005f, 0.0f);
            yield return null;
        }
    }

    IEnumerator Dead()
    {
        isGrowUp = false;
        while (this.transform.localScale.x > 0.0f)
        {
            // だんだん消滅
            this.transform.localScale -= new Vector3(0.48f, 0.1f, 0.48f) * Time.deltaTime * 5.0f;
            yield return null;
        }
        Destroy(this.gameObject);
    }
}
