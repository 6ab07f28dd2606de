/*
 * Runs a timed swap between two particle systems. Start stops both, then a counter rising 0.1 per
 * second plays the first once it reaches particleStartCounter. Once the counter reaches
 * particleEndCounter, the first is stopped and the second played.
 */
using UnityEngine;

public class ParticleControll : MonoBehaviour
{
    [SerializeField]
    [Header("どのくらいたったら起動するか")]
    float particleStartCounter;

    [SerializeField]
    [Header("どのくらいたったら止めるか")]
    float particleEndCounter;

    [SerializeField]
    [Header("デバッグ用")]
    float debugCounter;

    float counter;

    public GameObject particle_;

    public GameObject particle2_;

    //パーティクルシステムの再起動　
    ParticleSystem m_ParticleSystem;
    ParticleSystem m_ParticleSystem2;

    

    // Start is called before the first frame update
    void Start()
    {
        m_ParticleSystem = particle_.GetComponent<ParticleSystem>();
        m_ParticleSystem2 = particle2_.GetComponent<ParticleSystem>();

        //パーティクルを一番始まりにしておく
        m_ParticleSystem.Stop();
        m_ParticleSystem2.Stop();


    }

    // Update is called once per frame
    void Update()
    {
        // Because of the 0.1 scale, a setting of 1.0 is reached after 10 seconds.
        counter += 0.1f * Time.deltaTime;

        debugCounter = counter;

        //if文で起動
        if(counter >= particleStartCounter)
        {
            m_ParticleSystem.Play();
        }

        //もう一つのif文でパーティクルを止める
        if(counter >= particleEndCounter)
        {
            // Past the end time, Play above still runs each frame, and this Stop follows it in the
            // same frame.
            m_ParticleSystem.Stop();

            m_ParticleSystem2.Play();
        }
        
    }

}
