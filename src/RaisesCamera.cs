using UnityEngine;

/// <summary>
/// This has no behavior.
/// </summary>
public class RaisesCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
