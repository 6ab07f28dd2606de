/*
 * Crystal weak point that switches between shielded and exposed. While shielded, a WaterBullet hit
 * exposes it and tells the boss to play the aura sound; once exposed it re-shields after
 * m_RestorationTime seconds. An exposed point touched while Player.ikActive either starts the
 * boss's final sequence, if it is WeakPoint_H, or sends CrystalBreak to the boss and destroys
 * itself.
 */
using UnityEngine;

public class WeakPoint : MonoBehaviour {

    [SerializeField, Header("オーラが復活するまでの時間(秒)")]
    private float m_RestorationTime = 15.0f;
    private float m_Timer = 0.0f;
    private Player Player;
    private GameObject Aura;
    private ParticleSystem m_Particle;
    private Renderer m_Renderer;
    bool m_IsProtect = true;

    // Use this for initialization
    void Start () {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        // Head points carry BossAuraHead; any other point falls back to BossAuraLeg.
        if (transform.Find("BossAuraHead"))
        {
            Aura = transform.Find("BossAuraHead").gameObject;
        }
        else
        {
            Aura = transform.Find("BossAuraLeg").gameObject;
        }
        m_Particle = Aura.GetComponent<ParticleSystem>();
        m_Renderer = transform.Find("Crystal").gameObject.GetComponent<Renderer>();

        m_Renderer.material.EnableKeyword("_EMISSION");
        // Dim red emission marks the shielded state; 5.0 marks exposed.
        m_Renderer.material.SetColor("_EmissionColor", new Color(1, 0, 0) * 0.2f);
    }

    // Update is called once per frame
    void Update () {
		if(!m_IsProtect)
        {
            // Counts only while exposed; Protect resets it.
            m_Timer += Time.deltaTime;

            if(m_Timer >= m_RestorationTime)
            {
                Protect();
            }
        }
	}
    private void OnTriggerEnter(Collider other)
    {
        // オーラで覆われているとき
        if (m_IsProtect)
        {
            if (other.gameObject.CompareTag("WaterBullet"))
            {
                m_IsProtect = false;
                Destroy(other.gameObject);
                m_Particle.Stop();
                m_Renderer.material.SetColor("_EmissionColor", new Color(1, 0, 0) * 5.0f);
                GameObject.Find("Boss").SendMessage("AuraDisappear");
            }
        }
        // 無敵状態かつ足が破壊されているとき
        else if(this.gameObject.name == "WeakPoint_H")
        {
            if (other.gameObject.CompareTag("Player") && Player.ikActive)
            {
                // Re-shielding keeps this from firing again on a later touch.
                m_IsProtect = true;
                GameObject.Find("DirectionCamera").SendMessage("LastAttackDirection");
                GameObject.Find("Boss").SendMessage("ChangeStateLastAttackDirection");
            }
        }
        // 無敵状態のとき
        else if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Girl"))
        {
            // Checks the player's ikActive even when the Girl is the one touching.
            if (Player.ikActive)
            {
                GameObject.Find("Boss").SendMessage("CrystalBreak");
                Destroy(this.gameObject);
            }
        }
    }

    public void Protect()
    {
        m_IsProtect = true;
        m_Timer = 0.0f;
        m_Particle.Play();
        m_Renderer.material.SetColor("_EmissionColor", new Color(1, 0, 0) * 0.2f);
    }
}
