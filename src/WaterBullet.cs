/*
 * Moves a water bullet straight ahead at speed and homes it toward whatever the player's
 * EnemyTarget reports each frame. The bullet destroys itself after 2 s, or on hitting anything not
 * tagged Player. It sets the player's enemyVisible when it passes through an Enemy trigger.
 */
using UnityEngine;

public class WaterBullet : MonoBehaviour
{
    [Header("弾の速さ")]
    public float speed;
    float counter;
    GameObject m_Player;
    GameObject m_LockOnTarget;
    Vector3 enemyPosition;

    [Header("誘導する強さ")]
    public float homing;
    EnemyTarget m_EnemyTarget;
    Player m_Playersc;
    // Start is called before the first frame update
    void Start()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_EnemyTarget = m_Player.GetComponentInChildren<EnemyTarget>();
        m_Playersc = FindObjectOfType<Player>();
        Destroy(this.gameObject, 2f);
        m_LockOnTarget = null;
    }

    // Update is called once per frame
    void Update()
    {
        m_LockOnTarget = m_EnemyTarget.EnemyJudement();
        if (m_LockOnTarget)
        {
            LockOnTarget(m_LockOnTarget);

            // DeltaAngle gives the signed shortest yaw gap in degrees. This compares the bullet's
            // heading with the target's own facing, not the direction to it, and turns -5 degrees
            // about y per frame when the gap is below -0.1.
            if(Mathf.DeltaAngle(this.transform.eulerAngles.y, m_LockOnTarget.transform.eulerAngles.y)<-0.1f){
                 this.transform.Rotate(new Vector3(0,-5,0));
            }

            this.transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
        else
        {
            this.transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
    }
    void LockOnTarget(GameObject target)
    {
        enemyPosition = target.transform.position + new Vector3(0f, 1f, 0f);
        this.transform.LookAt(enemyPosition);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            m_Playersc.enemyVisible = true;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
