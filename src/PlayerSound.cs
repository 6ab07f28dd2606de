using UnityEngine;

/// <summary>
/// This only holds a sound clip array set in the Inspector.
/// </summary>
public class PlayerSound : MonoBehaviour {

    [Header("サウンド関係")]
    public AudioClip[] sounds;//効果音の配列
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
