using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DemoEnemyEyeFlash : MonoBehaviour
{
    EnemyEyeFade eyeFade;
    public FlashState state;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an EnemyEyeFade on the same object.
        eyeFade = GetComponent<EnemyEyeFade>();
        state = FlashState.None;
        StartCoroutine("Flash");
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// Flashes the eyes every 2 seconds forever, until this object is disabled or destroyed.
    /// </summary>
    IEnumerator Flash()
    {
        while (true)
        {

            yield return new WaitForSeconds(2);
            
            eyeFade.FlashEye();
        }
    }
}
