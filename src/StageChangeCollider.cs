using UnityEngine;

/// <summary>
/// Turns isCheck on once when this body collides with something tagged "StageChange"; it is never
/// turned off.
/// </summary>
public class StageChangeCollider : MonoBehaviour {

    public bool isCheck;

	// Use this for initialization
	void Start () {
        isCheck = false;

    }
	
	// Update is called once per frame
	void Update () {
		
	}
    // あたり判定系処理
    // Touch Enter場合は移動した瞬間に判定
    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "StageChange")
        {
            isCheck = true;

        }



    }


}
